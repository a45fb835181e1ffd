using Mad;
using UnityEngine;

public class TooltipTest : MonoBehaviour
{
   // Use this for initialization
   void Start () {
	
   }
	
   // Update is called once per frame
   void Update () {
	
   }

   /// <summary>
   /// NGUI calls this on hover; passing null hides the tooltip.
   /// </summary>
   void OnTooltip(bool show) {
	
   
		if (show) {
			Debug.Log("Tooltip");
			UITooltip.ShowText("Dziala");
		}
		else {
			UITooltip.ShowText(null);
		}
	
   }

   public void OnClick() {
      Debug.Log("Click");
   }
}
