using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Moves the object to a world position at a speed that starts at startSpeed and grows by
/// acceleration each second, then calls back.
/// </summary>
public class VelocityMove : MonoBehaviour
{
    public float startSpeed = 10f;
    public float acceleration = 30f;

    public void Move(Vector3 _target, Action _onFinish)
    {
        StopAllCoroutines();
        StartCoroutine(Co_Move(_target, _onFinish));
    }

    IEnumerator Co_Move(Vector3 _target, Action _onFinish)
    {
        float speed = startSpeed;
        Transform tn = transform;

        while (tn.position != _target)
        {
            speed += acceleration * Time.deltaTime;
            tn.position = Vector3.MoveTowards(tn.position, _target, speed * Time.deltaTime);
            yield return null;
        }

        if (_onFinish != null)
        {
            _onFinish();
        }
    }
}
