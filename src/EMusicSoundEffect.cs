/// <summary>
/// 按钮音效（refMusicList 的 MusicId）
/// </summary>
public enum EMusicSoundEffect
{
    button_4 = 3,
}
