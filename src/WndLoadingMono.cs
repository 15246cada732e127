/// <summary>
/// Loading 界面
/// </summary>
public class WndLoadingMono : BaseMono
{
}
