/*
 * Shows a Unity ad once, when this component wakes, if one is ready.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class Adsscript : MonoBehaviour {

   void Awake() {
      ShowAd();
   }

   public void ShowAd() {
      // If no ad is ready, nothing is shown and this class never retries.
      if (Advertisement.IsReady()) {
         Advertisement.Show();  }
   }


}
