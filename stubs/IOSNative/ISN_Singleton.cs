// Stand-in for Stan's iOS Native ISN_Singleton: one lazily made object per type.
public static class ISN_Singleton<T> where T : class, new()
{
    private static T made;

    public static T Instance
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
}
