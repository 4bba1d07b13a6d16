/*
 * Declares a Unity component that, having no members, adds no behaviour.
 */
using UnityEngine;

public class TestGameOver : MonoBehaviour
{
}
