/*
 * Sizes a UIGrid's cells to the screen in UIRoot units, once, at Start. The factor activeHeight /
 * Screen.height converts pixels, and widths get 5% extra.
 */
using UnityEngine;

public class CMainGridResizeCell : MonoBehaviour
{
    private bool m_Resized = false;

    private void Start()
    {
        m_Resized = false;
        ResizeCell();
    }

    private void ResizeCell()
    {
        UIGrid gridComponent = gameObject.GetComponent<UIGrid>();
        if (gridComponent != null && !m_Resized)
        {
            UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(gameObject);
            // E.g. activeHeight 720 on a 1920x1080 screen gives a factor of 2/3 and a cell of 1344
            // by 720.
            float pixelSizeAdjustment = (float)uiRoot.activeHeight / (float)Screen.height;
            float convertWidth = Mathf.Floor(Screen.width * pixelSizeAdjustment);
            float convertHeight = Mathf.Floor(Screen.height * pixelSizeAdjustment);
            gridComponent.cellWidth = convertWidth * 1.05f;
            gridComponent.cellHeight = convertHeight;
            
            m_Resized = true;
        }
    }

    private void OnDestroy()
    {
    }
}
