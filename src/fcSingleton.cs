/// <summary>
/// One shared T per type, built once by T's parameterless constructor at static initialization.
/// </summary>
public class fcSingleton<T> where T : class, new()
{
    private static readonly T s_Instance = new T();

    public fcSingleton()
    {
    }

    // 싱글톤 객체.
    public static T Instance
    {
        get
        {
            return fcSingleton<T>.s_Instance;
        }
    }
}
