using DG.Tweening;
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

// 공용 도우미 함수 모음.
public class PUtil
{
    /// <summary>
    /// 방향 벡터의 2D 각도(도). x축 오른쪽이 0, 반시계 방향이 +.
    /// </summary>
    public static float Angle2D(Vector3 _dir)
    {
        return Mathf.Atan2(_dir.y, _dir.x) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// 색은 그대로 두고 알파만 바꾼 색을 돌려준다.
    /// </summary>
    public static Color ChangeAlpha(Color _color, float _alpha)
    {
        _color.a = _alpha;
        return _color;
    }

    /// <summary>
    /// 자식 오브젝트를 모두 지운다. 자기 자신은 남는다.
    /// </summary>
    public static void DestroyChild(GameObject _parent)
    {
        Transform tr = _parent.transform;
        for (int i = tr.childCount - 1; i >= 0; --i)
        {
            GameObject.Destroy(tr.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 게임 카메라의 월드 좌표를 UI 카메라 위치로 옮겨 _uiTarget 을 그 자리에 둔다. z 는 0.
    /// </summary>
    public static void GameToUiLocalPos(Transform _uiTarget, Vector3 _gamePos)
    {
        Vector3 viewport = PGameCam.Ins.Cam.WorldToViewportPoint(_gamePos);
        _uiTarget.position = PUiCam.ins.cam.ViewportToWorldPoint(viewport);

        Vector3 local = _uiTarget.localPosition;
        local.z = 0;
        _uiTarget.localPosition = local;
    }

    /// <summary>
    /// 애니메이터 컨트롤러에서 이름이 같은 클립의 길이. 없으면 0.
    /// </summary>
    public static float GetAnimationLength(Animator _anim, string _clipName)
    {
        AnimationClip[] clips = _anim.runtimeAnimatorController.animationClips;
        for (int i = 0; i < clips.Length; ++i)
        {
            if (clips[i].name == _clipName)
            {
                return clips[i].length;
            }
        }
        return 0f;
    }

    /// <summary>
    /// Resources 의 프리팹을 읽어 _parent 아래에 만든다.
    /// </summary>
    public static GameObject InstanceGameObject(string _path, Transform _parent)
    {
        return GameObject.Instantiate(Resources.Load<GameObject>(_path), _parent);
    }

    /// <summary>
    /// 트윈을 멈추고 참조를 비운다. 이미 비어 있으면 아무것도 안 한다.
    /// </summary>
    public static void KillTween<T>(ref T _tween) where T : Tween
    {
        if (_tween != null)
        {
            _tween.Kill();
            _tween = null;
        }
    }

    /// <summary>
    /// 글자(한글 포함)와 숫자가 아닌 문자가 하나라도 있으면 true. 공백도 특수문자로 본다.
    /// </summary>
    public static bool Letter_HasSpecialText(string _text)
    {
        for (int i = 0; i < _text.Length; ++i)
        {
            if (!char.IsLetterOrDigit(_text[i]))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 0~255 값으로 색을 만든다.
    /// </summary>
    public static Color MakeColor(int _r, int _g, int _b)
    {
        return new Color(_r / 255f, _g / 255f, _b / 255f, 1f);
    }

    /// <summary>
    /// "29CD20" 같은 RRGGBB 16진수 문자열로 색을 만든다.
    /// </summary>
    public static Color MakeColorFromHex(string _hex)
    {
        int r = int.Parse(_hex.Substring(0, 2), NumberStyles.HexNumber);
        int g = int.Parse(_hex.Substring(2, 2), NumberStyles.HexNumber);
        int b = int.Parse(_hex.Substring(4, 2), NumberStyles.HexNumber);
        return MakeColor(r, g, b);
    }

    const string RANDOM_LETTERS = "abcdefghijklmnopqrstuvwxyz0123456789";

    /// <summary>
    /// 영소문자와 숫자로 된 임의의 문자열.
    /// </summary>
    public static string RankdomString(int _length)
    {
        char[] arr = new char[_length];
        for (int i = 0; i < _length; ++i)
        {
            arr[i] = RANDOM_LETTERS[UnityEngine.Random.Range(0, RANDOM_LETTERS.Length)];
        }
        return new string(arr);
    }

    /// <summary>
    /// 상태가 다를 때만 SetActive 를 부른다.
    /// </summary>
    public static void SetActive(GameObject _go, bool _active)
    {
        if (_go.activeSelf != _active)
        {
            _go.SetActive(_active);
        }
    }

    /// <summary>
    /// 세 자리마다 쉼표. 예) 1234567 -> "1,234,567"
    /// </summary>
    public static string ToMoney(int _value)
    {
        return _value.ToString("#,##0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// _time 초 동안 _from 에서 _to 로 값을 바꿔 _set 에 넘긴다. 실제 시간으로 진행 (게임 속도 0 에서도), 끝은 _to.
    /// </summary>
    public static IEnumerator Co_Lerp(float _from, float _to, float _time, Action<float> _set)
    {
        for (float t = 0; t < _time; t += Time.unscaledDeltaTime)
        {
            _set(Mathf.Lerp(_from, _to, t / _time));
            yield return null;
        }
        _set(_to);
    }

    /// <summary>
    /// 콜백이 있으면 호출.
    /// </summary>
    public static void Toss(Action _on)
    {
        if (_on != null)
        {
            _on();
        }
    }
}
