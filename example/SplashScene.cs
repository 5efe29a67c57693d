// Scene 0, "Splash": the consent popup, which keeps the ads object, the CB object and the Splash
// camera off until consent is stored.
using UnityEngine;

namespace Example
{
    static class SplashScene
    {
        public static void Build()
        {
            GameObject camera = Example.Build.MainCamera("Splash Camera");
            Splash splash = camera.AddComponent<Splash>();
            splash.enabled = false;
            GameObject popupObject = Example.Build.Obj("Consent Popup");
            ConscentPopup popup = popupObject.AddComponent<ConscentPopup>();
            popup.ads = Example.Build.Ads(false);
            popup.CB = Example.Build.Obj("CB", active: false);
            popup.camera_ = splash;
            Example.Build.Button("ConscentAccept", popupObject, popup.ConscentAccept);
            Example.Build.Button("PrivacyPolicy", popupObject, popup.PrivacyPolicy);
        }
    }
}
