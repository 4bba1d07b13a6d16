using UnityEngine;

/// <summary>
/// Resources 의 프리팹을 읽어 만든다. 경로는 아래 PATH_... 에 번호를 붙인 것.
/// </summary>
public class GameResources
{
    const string PATH_CHARACTER = "Character/Char_";            // 게임 캐릭터 (Animator 포함)
    const string PATH_UI_CHARACTER_FACE = "Ui/CharacterFace/Face_"; // UI 용 캐릭터 얼굴
    const string PATH_TARGET_POINTER = "Game/TargetPointer_";   // 도미노 목표 표시
    const string PATH_BACKGROUND_PACK = "Background/BackgroundPack_"; // 챕터 배경

    public static GameObject InstantiateCharacter(int _characterId, Transform _parent)
    {
        return Instantiate(PATH_CHARACTER + _characterId, _parent);
    }

    public static GameObject Instantiate_Ui_Character_Face(int _characterId, Transform _parent)
    {
        return Instantiate(PATH_UI_CHARACTER_FACE + _characterId, _parent);
    }

    public static GameObject InstantiateTargerPointer(int _id, Transform _parent)
    {
        return Instantiate(PATH_TARGET_POINTER + _id, _parent);
    }

    public static GameObject InstantiateBackgroundPack(int _chapter, Transform _parent)
    {
        return Instantiate(PATH_BACKGROUND_PACK + _chapter, _parent);
    }

    static GameObject Instantiate(string _path, Transform _parent)
    {
        return GameObject.Instantiate(Resources.Load<GameObject>(_path), _parent);
    }
}
