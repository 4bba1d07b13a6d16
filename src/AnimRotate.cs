using UnityEngine;

/// <summary>
/// Turns the object around z at the given degrees per second until Stop.
/// </summary>
public class AnimRotate : MonoBehaviour
{
    float mSpeed;
    bool mPlay;

    public void Play(float _speed)
    {
        mSpeed = _speed;
        mPlay = true;
    }

    public void Stop()
    {
        mPlay = false;
    }

    void Update()
    {
        if (mPlay)
        {
            transform.Rotate(0, 0, mSpeed * Time.deltaTime);
        }
    }
}
