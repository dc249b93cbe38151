using Sirenix.OdinInspector;

/// <summary>
/// Singleton over SerializedMonoBehaviour, for managers with Odin-serialized fields.
/// </summary>
public class SingletonSerialized<T> : SerializedMonoBehaviour where T : SerializedMonoBehaviour
{
    public static T instance;

    protected virtual void Awake()
    {
        instance = this as T;
    }
}
