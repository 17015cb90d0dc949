using UnityEngine;

/// <summary>
/// Attaching this script to a UIDraggablePanel's child item will make the panel center on it after the dragging operation.
/// </summary>

[AddComponentMenu("myUICtrl/CenterTheItemsInScollView")]
public class CenterTheItemsInScollView : MonoBehaviour
{
	void Start()
	{
		UICenterOnChild centerComponent = NGUITools.FindInParents<UICenterOnChild>(gameObject);
		UIPanel parenPanel = NGUITools.FindInParents<UIPanel>(gameObject);
	

		// If there is a scroll view still, center it as well
		if (centerComponent != null)
		{
			if (centerComponent.enabled)
			centerComponent.CenterOn(transform);

		}
		// Otherwise manually move the panel
		else if (parenPanel != null && parenPanel.clipping != UIDrawCall.Clipping.None)
		{
			UIScrollView sw = parenPanel.GetComponent<UIScrollView>();
			// Negated item position in panel space: moving the panel there brings the item to the
			// panel's origin.
			Vector3 pos = -parenPanel.cachedTransform.InverseTransformPoint(transform.position);

			// Axes the scroll view cannot move keep the panel's current coordinate.
			if(!sw.canMoveHorizontally)
				pos.x = parenPanel.cachedTransform.localPosition.x;
			
			if(!sw.canMoveVertically)
				pos.y = parenPanel.cachedTransform.localPosition.y;

				SpringPanel.Begin(parenPanel.cachedGameObject, pos, 6f);
		}
	}
}
