/*
 * Loads the "refMusicList" table into refList of musicId and musicName pairs. Once loading
 * succeeds, it adds MgrMusic to mgrMain's GameObject and calls init; MusicButtonMono's click sound
 * goes through that MgrMusic.
 */
using System.Collections.Generic;


public class RefMusicList : BaseRefDataSingleton<RefMusicList>
{
    protected override string AssetPath
    {
        get
        {
            return "refMusicList";
        }
    }

    public List<RefMusic> refList = new List<RefMusic>();

    private RefMusic tempRef;
    /// <summary>
    /// The row key is not stored; rows are identified by musicId.
    /// </summary>
    protected override void AddKey(int _id)
    {
        tempRef = new RefMusic();
        refList.Add(tempRef);
    }

    protected override void AddValue(string _name, JsonValue _value)
    {
        switch (_name)
        {
            case "MusicId":
                tempRef.musicId = _value.GetInt();
                break;
            case "MusicName":
                tempRef.musicName = _value.GetString();
                break;           
        }
    }

    protected override void LoadSuccess()
    {
        base.LoadSuccess();
        BaseMgrSingleton<MgrInputController>.Instance.mgrMain.gameObject.AddComponent<MgrMusic>();
        MgrMusic.Instance.init();
    }
}

public class RefMusic
{
    public int musicId;
    public string musicName;
}
