/*
 * Runs booked callbacks from Update, one at a time, alternating between two slots. A callback can
 * therefore book its successor without overwriting itself. The component disables itself when
 * nothing is booked, and Clear drops everything and returns to slot 1.
 */
using System;
using UnityEngine;

/// <summary>
/// FSM State0를 대신하여...
/// </summary>
public class Updater : MonoBehaviour {

    /// <summary>
    /// Slot that Next writes into and Update checks. It flips to the other slot just before a
    /// callback runs.
    /// </summary>
    private int m_slot = 1;
    private Action m_func2;
    private Action m_func1;
    private float m_time1;
    private float m_time2;
    private bool m_book1;
    private bool m_book2;

    public static Updater Get(string _name, Transform _parent) {
        GameObject go = new GameObject(_name);
        go.transform.SetParent(_parent);
        return go.AddComponent<Updater>();
    }

    public void Awake() {
        Clear();
    }

    public void Clear() {
        m_func1 = null;
        m_func2 = null;
        m_time1 = 0;
        m_time2 = 0;
        m_book1 = false;
        m_book2 = false;
        enabled = false;
        m_slot = 1;
    }

    /// <summary>
    /// Books the current slot with due time 0, so the callback fires on the next Update.
    /// </summary>
    public void Next(Action _func) {

        if (m_slot == 1) {
            m_func1 = _func;
            m_time1 = 0;
            m_book1 = true;
            enabled = true;
        } else {
            m_func2 = _func;
            m_time2 = 0;
            m_book2 = true;
            enabled = true;
        }
    }

    public void Next(Action _func, float _time) {

        if (m_slot == 1) {
            m_func1 = _func;
            // Stored as an absolute real time. For example, calling Next(f, 0.5) at 10.0 s makes f
            // due once realtimeSinceStartup reaches 10.5.
            m_time1 = _time + Time.realtimeSinceStartup;
            m_book1 = true;
            enabled = true;
        } else {
            m_func2 = _func;
            m_time2 = _time + Time.realtimeSinceStartup;
            m_book2 = true;
            enabled = true;
        }
    }


    void Update() {
        if (m_slot == 1) {

            // 예약
            if (m_book1 && Time.realtimeSinceStartup >= m_time1) {
                m_book1 = false;
                // The slot flips before the callback runs, so a Next inside the callback books the
                // other slot and keeps the component enabled.
                m_slot = 2;
                m_func1();
            }
        } else {

            // 예약
            if (m_book2 && Time.realtimeSinceStartup >= m_time2) {
                m_book2 = false;
                m_slot = 1;
                m_func2();
            }
        }

        // 자신을 종료 시킬 항목체크
        if (!m_book1 && !m_book2) {
            // Turns itself off when neither slot is booked, so an idle Updater costs no Update
            // calls.
            enabled = false;
        }
    }
}
