// Stand-in for the GMDll plug-in: the sound ids the project takes from it (3 is the click sound).
namespace GMDll
{
    public enum enumSound { 鼠标点击 = 3 }
}
