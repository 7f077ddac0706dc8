// Stand-in for the minimap package's bl_MiniMapItem: LevelsManager only names the type.
namespace minimap
{
    public class bl_MiniMapItem : UnityEngine.MonoBehaviour { }
}
