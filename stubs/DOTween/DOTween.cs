// Stand-in for the DOTween asset: only the namespaces that Sign.cs and SetPanel.cs import; nothing in
// them is called.
namespace DG { }
namespace DG.Tweening { }
namespace DG.Tweening.Core { }
namespace DG.Tweening.Plugins.Options { }
