/// <summary>
/// Holds one shared T, built by its parameterless constructor when this generic class is first
/// initialised.
/// </summary>
public class CreateSingleton<T> where T : new() {

    protected CreateSingleton(){ }

    public static T Instance {
        get {
            return m_Instance;
        }
    }
    protected static readonly T m_Instance = new T();


}
