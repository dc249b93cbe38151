/*
 * Concrete serializable UnityEvent types so int, float and parameterless events can be assigned in
 * the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class IntEvent : UnityEvent<int> { }

[System.Serializable]
public class FloatEvent : UnityEvent<float> { }

[System.Serializable]
public class GameEvent : UnityEvent { }
