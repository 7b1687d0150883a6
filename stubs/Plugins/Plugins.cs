// Stand-in for small plugins (not the plugins themselves): the retinaPro pixel-perfect helper, and
// the namespaces the game only imports (DOTween, Prime31, ArabicSupport, Unity UI, Analytics,
// EventSystems, Advertisements), each holding one empty marker class so the name exists.
using UnityEngine;

public class retinaProUtil
{
	static readonly retinaProUtil instance = new retinaProUtil();
	public static retinaProUtil sharedInstance { get { return instance; } }

	/// <summary>Makes every widget under root pixel-perfect, inactive ones included.</summary>
	public void refreshAllWidgetsPixelPerfect(GameObject root)
	{
		if (root == null) return;
		foreach (UIWidget w in root.GetComponentsInChildren<UIWidget>(true)) w.MakePixelPerfect();
	}
}

namespace DG.Tweening { public static class DOTweenStandIn { } }
namespace Prime31 { public static class Prime31StandIn { } }
namespace ArabicSupport { public static class ArabicSupportStandIn { } }
namespace UnityEngine.UI { public static class UIStandIn { } }
namespace UnityEngine.Analytics { public static class AnalyticsStandIn { } }
namespace UnityEngine.EventSystems { public static class EventSystemsStandIn { } }
namespace UnityEngine.Advertisements { public static class AdvertisementsStandIn { } }
