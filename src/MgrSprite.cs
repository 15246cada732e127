/*
 * Loads a prefab from Resources under "Sprite/" and returns the sprite on its SpriteRenderer,
 * caching it by name. A failed load returns null and logs a warning but is not cached, so a
 * missing name is loaded and warned about again on every call.
 */
using System.Collections.Generic;
using IO.Operations;
using LitJson;
using UnityEngine;

 
public class MgrSprite : BaseMgrSingleton<MgrSprite>
{
    //缓存列表
    private Dictionary<string, Sprite> spriteCache = new Dictionary<string, Sprite>();


    public Sprite GetSprite(string spriteName)
    {
        if (spriteCache.ContainsKey(spriteName))
        {
            return spriteCache[spriteName];
        }
        else
        {
            //加载Sprite
            GameObject item = Resources.Load<GameObject>("Sprite/" + spriteName);
            if (item != null)
            {
                SpriteRenderer spriteRenderer = item.GetComponent<SpriteRenderer>();
                // A prefab without a SpriteRenderer, or with one that has no sprite assigned, is
                // treated the same as a missing sprite.
                Sprite sp = spriteRenderer != null ? spriteRenderer.sprite : null;
                if (sp == null)
                {
                    DebugGame.LogWarning("Sprite/" + spriteName + " 没有SpriteRenderer控件  ", DebugColor.Null);
                    return null;
                }
                spriteCache.Add(spriteName, sp);
                return sp;
            }
            else
            {
                DebugGame.LogWarning("Sprite/" + spriteName + " 没有obj预制  ", DebugColor.Null);
                return null;
            }
        }
    }
}
