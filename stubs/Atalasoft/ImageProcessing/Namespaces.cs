// Stand-in for Atalasoft DotImage: namespaces that velbeRex only imports (Util.cs, DlgTrackView.cs).
namespace Atalasoft.Imaging.ImageProcessing.Channels
{
    internal static class Platzhalter
    {
    }
}

namespace Atalasoft.Shared
{
    internal static class Platzhalter
    {
    }
}
