/// <summary>
/// One shared T, made on first use.
/// </summary>
public class Singleton<T> where T : class, new()
{
    static T m_instance;

    public static T instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new T();
            return m_instance;
        }
    }
}
