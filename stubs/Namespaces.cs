// Stand-ins for the DOTween (DG.Tweening) and BlackJack libraries: the game's code only imports their
// namespaces, so each is an empty namespace here.
namespace DG.Tweening { }
namespace BlackJack { }
