/// <summary>
/// Creates one T the first time GetInstance is read; the setter can replace it.
/// </summary>
public class Singleton<T> where T:new()
{
    static T instance;
    public static T GetInstance
    {
        get
        {
            if (instance == null)
                instance = new T();
            return instance;
        }
        set { instance = value; }
    }
}
