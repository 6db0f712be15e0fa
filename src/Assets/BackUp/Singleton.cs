/*
 * Creates one T on the first read of instance, then returns that same stored object on every later
 * read.
 */
using UnityEngine;

public class Singleton<T> where T : class , new()
{
    static T obj = null;
    private Singleton() { }

    static Singleton()
    {

    }

    public static T instance
    {
        get
        {
            if (null == obj)
            {
                obj = new T();
            }
            return obj;
        }
    }
}
