/*
 * Runs scene 0 through the Play driver. On a first launch the consent popup keeps ads, CB and
 * camera_ off until ConscentAccept, which saves ConsentPopUp as 1, turns them on, removes the
 * popup and reaches the Main Menu scene within 0.1 s. With ConsentPopUp already 1 the menu follows
 * directly, and clicking PrivacyPolicy prints an OpenURL line.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class ConsentTests
    {
        [Fact]
        public void FirstLaunchWaitsForConsentThenOpensTheMenu()
        {
            var player = Play.Start(0);
            player.Do("wait 1");
            var popup = GameObject.Find("Consent Popup").GetComponent<ConscentPopup>();
            Assert.False(popup.ads.activeSelf || popup.CB.activeSelf || popup.camera_.enabled);

            player.Do("click ConscentAccept");
            Assert.Equal(1, PlayerPrefs.GetInt("ConsentPopUp"));
            Assert.True(popup.ads.activeSelf && popup.CB.activeSelf && popup.camera_.enabled);
            Assert.Null(GameObject.Find("Consent Popup"));
            player.Do("wait 0.1");
            Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void SecondLaunchGoesStraightThrough()
        {
            var player = Play.Start(0, () => PlayerPrefs.SetInt("ConsentPopUp", 1));
            player.Do("wait 0.1");
            Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void PrivacyPolicyOpensTheAddress()
        {
            Assert.Contains("OpenURL http://studio.example/2018/04/privacy-policy.html", Play.Start(0).Output("click PrivacyPolicy"));
        }
    }
}
