/*
 * Loads UI model prefabs from Resources under "ModelUi/" and caches each one by name. GetModelObj
 * calls back at once when the name is already cached. Otherwise it runs StartLoadObj as a
 * coroutine through another manager's coroutine runner. In that case the callback fires only after
 * the asynchronous load, and never if no prefab is found.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

 
public class MgrModel : BaseMgrSingleton<MgrModel>
{
    private Dictionary<string,UiModelItem> modelCache = new Dictionary<string, UiModelItem>();

	public void GetModelObj(string Name,System.Action<UiModelItem> _callback)
	{
        if (modelCache.ContainsKey(Name))//有就直接执行回调
        {
            _callback(modelCache[Name]);
        }
        else//加载资源
        {
            BaseMgrSingleton<MgrInputController>.Instance.mgrMain.StartCoroutineGame(StartLoadObj(Name, _callback));
        }
    }

    public IEnumerator StartLoadObj(string Name, System.Action<UiModelItem> _callback)
    {
        var resouceRequest = Resources.LoadAsync<GameObject>("ModelUi/" + Name);//动态加载  
        yield return resouceRequest;
        
        if (resouceRequest.asset != null)
        {
            //得到obj
            GameObject obj = resouceRequest.asset as GameObject;
            UiModelItem item = new UiModelItem();
            item.obj = obj;
            // The prefab is given a ModelMono if it lacks one, so every cached item has a non-null
            // mono.
            item.mono = item.obj.GetComponent<ModelMono>();
            if (item.mono == null)
            {
                item.mono = item.obj.AddComponent<ModelMono>();
            }
            // Two requests for the same name can both miss the cache before either load finishes.
            // This check keeps the first item in the cache, and the second caller still gets its
            // own item.
            if (!modelCache.ContainsKey(Name))
            {
                modelCache.Add(Name, item);
            }
            _callback(item);

        }
        else
        {
            DebugGame.LogWarning("ModelUi/" + Name + " 没有obj预制  ", DebugColor.Null);

        }
        yield return null;
    }
}

public class UiModelItem
{
    //预制物体
    public GameObject obj;
    public ModelMono mono;
}
