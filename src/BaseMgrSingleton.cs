/*
 * Declares the Init and Clear contract for managers, plus a holder that creates one T per type
 * argument on the first read of Instance, using T's parameterless constructor.
 */
using UnityEngine;
using System;

public abstract class BaseMgr
{
    public abstract void Init();
    public abstract void Clear();
}

public class BaseMgrSingleton<T>
{
    #region Fields

    private static T instance;

    #endregion

    #region Properties

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Activator.CreateInstance<T>();
            }

            return instance;
        }
    }

    #endregion
}
