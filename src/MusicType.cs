/// <summary>
/// 音效 id（refMusicList 的 MusicId）
/// </summary>
public static class MusicType
{
    public const long Clip_Click = 3;
}
