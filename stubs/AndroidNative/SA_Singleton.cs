// Stand-in for Stan's Android Native SA_Singleton: one lazily made object per type.
public static class SA_Singleton<T> where T : class, new()
{
    private static T made;

    public static T instance
    {
        get
        {
            if (made == null)
            {
                made = new T();
            }
            return made;
        }
    }

    public static T Instance
    {
        get { return instance; }
    }
}
