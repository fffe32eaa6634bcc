/// <summary>
/// Lazily builds one T per closed generic type through Activator.CreateInstance, which needs a
/// parameterless constructor. RleaseSingleton drops the instance, so the next GetSingleton call
/// creates a fresh one.
/// </summary>
public class TSingleton<T>
{
    static T instance = default(T);

    public static T GetSingleton()
    {
        if (instance == null)
        {
            instance = System.Activator.CreateInstance<T>();
        }

        return instance;
    }

    public static void RleaseSingleton()
    {
        instance = default(T);
    }
}
