/*
 * Tests content unlocking. The areas covered are save data read back after a restart, a temporary
 * unlock reverted by a new bundle version, Android and iOS purchase flows, Upsight event
 * reporting, and touch-code cards, including a temporary unlock after failed scans. Most
 * assertions read the Upsight.Records log through the filtering helpers. Restart keeps the
 * persistent data path, so a fresh engine reads what the previous run saved.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class UnlockTests : EngineTest
    {
        /// <summary>
        /// SaveController.instance is read on each use rather than stored, so the property follows
        /// whatever instance exists after Restart.
        /// </summary>
        private static SaveController Save
        {
            get { return SaveController.instance; }
        }

        /// <summary>
        /// Returns the custom events with the given eventName, in record order; the array is empty
        /// if there are none.
        /// </summary>
        private static Upsight.Record[] Events(string aName)
        {
            return Upsight.Records.Where(r => r.call == "recordCustomEvent" && (string)r.args["eventName"] == aName).ToArray();
        }

        private static object Property(Upsight.Record aEvent, string aName)
        {
            // Throws if the event has no property named aName.
            return ((Dictionary<string, object>)aEvent.args["properties"])[aName];
        }

        private static object[] Resolutions()
        {
            // Resolutions of all monetization events, in record order.
            return Upsight.Records.Where(r => r.call == "recordMonetizationEvent").Select(r => (object)r.args["resolution"]).ToArray();
        }

        private static void Restart()
        {
            // Engine.Reset clears the path, so it is saved first and put back; the new run then
            // loads the previous run's files.
            string lSaves = Application.persistentDataPath;
            Engine.Reset();
            Application.persistentDataPath = lSaves;
        }

        [Fact]
        public void UnlocksAndSoundAreReadBackAndATemporaryUnlockIsRevertedByANewBundleVersion()
        {
            Save.IAPPurchaseSuccess();
            Save.TouchCodeSuccess();
            Save.SetSoundOn(false);
            Restart();
            // All three settings survive the restart.
            Assert.True(Save.iapPurchased && Save.touchcodeScanned && !Save.soundOn);

            Save.ResetTouch();
            Assert.False(Save.contentUnlocked);
            // After ResetTouch, the temporary success is the only unlock.
            Save.TouchCodeTemporarySuccess();
            Assert.True(Save.contentUnlocked && Save.IsTemporaryTCUnlock());

            // The same file as saved by the previous build.
            string lFile = Application.persistentDataPath + "/vmBlobInfo.dat";
            // Latin1 maps every byte to one char and back, so the Replace changes only the version
            // text and leaves the other bytes as they were.
            string lBytes = Encoding.Latin1.GetString(File.ReadAllBytes(lFile));
            File.WriteAllBytes(lFile, Encoding.Latin1.GetBytes(lBytes.Replace(CurrentBundleVersion.bundleVersion, "0.0.1")));
            Restart();
            // The stored version 0.0.1 differs from the current one, so the restart reverts the
            // temporary unlock. It logs one revert event and sets unlock_method to "demo".
            Assert.False(Save.contentUnlocked);
            Assert.Equal(0, Save.touchcodeState);
            Assert.Single(Events("soft_unlock.app_update_revert"));
            Assert.Equal("demo", Upsight.GetUserAttributeString("unlock_method"));
        }

        [Fact]
        public void OnlyAPaidPurchaseUnlocksTheContentAndDisablesTheBuyButton()
        {
            AndroidInAppPurchaseManager lStore = SA_Singleton<AndroidInAppPurchaseManager>.instance;
            lStore.AddStoreProduct(new GoogleProductTemplate { SKU = "content_pack", price = "1.99", priceCurrencyCode = "EUR" });
            MenuManager lMenu = Menu2DScene.Compose();
            Button lBuy = GameObject.Find("BuyContent").GetComponent<Button>();
            lBuy.gameObject.AddComponent<ButtonIapPurchaseState>();
            Rigs.Compose<IAP_Manager>("IAP_Manager", ("menuManager", lMenu.gameObject), ("buyContentButton", lBuy.gameObject),
                ("storeButton", GameObject.Find("StoreBtn")), ("productID", "content_pack"));
            // A tenth of a second lets the billing manager initialise.
            Engine.Run(0.1f);
            Assert.True(MelteviaBillingManager.isInited);

            lMenu.buyContentPack();
            Engine.Step();
            Assert.Equal("content_pack", lStore.pendingPurchase);
            Assert.False(Save.contentUnlocked);
            // A user cancel is recorded as Cancel. The Error failure below is recorded as Fraud,
            // as the resolution list at the end shows.
            lStore.FailPendingPurchase(BillingResponse.UserCanceled);
            Engine.Step();
            lMenu.buyContentPack();
            Engine.Step();
            lStore.FailPendingPurchase(BillingResponse.Error);
            Engine.Run(0.1f);
            Assert.False(Save.contentUnlocked || MelteviaBillingManager.userHasProduct("content_pack"));
            // Neither failure unlocks anything, and the buy button stays usable.
            Assert.True(lBuy.interactable);

            lMenu.buyContentPack();
            Engine.Step();
            lStore.CompletePendingPurchase();
            Engine.Run(0.1f);
            Assert.True(Save.contentUnlocked && Save.iapPurchased);
            // The completed purchase disables both the buy button and the store button.
            Assert.False(lBuy.interactable || GameObject.Find("StoreBtn").GetComponent<Button>().interactable);
            Assert.Equal(new object[] { UpsightPurchaseResolution.Cancel, UpsightPurchaseResolution.Fraud, UpsightPurchaseResolution.Buy },
                Resolutions());
            // The price string "1.99" is reported as the double 1.99.
            Assert.Equal(1.99, Upsight.Records.Last(r => r.call == "recordMonetizationEvent").args["totalPrice"]);
        }

        [Fact]
        public void OnlyAPurchaseTheIosStoreCompletesUnlocksTheContentAndIsSaved()
        {
            EasyStoreKit.AddStoreProduct(new StoreKitProduct { identifier = "content_pack", localPrice = "1.99" });
            Menu2DScene.Compose();
            Player.Scenes.Child<Button>(GameObject.Find("StoreBackBtn"), "StoreBackBtnBtn");
            MenuButton lBuy = GameObject.Find("BuyContent").GetComponent<MenuButton>();
            Rigs.Compose<MelteviaPurchaseManager>("MelteviaPurchaseManager",
                ("productIdentifiers", new[] { "content_pack" }), ("buyContentButton", lBuy));
            Engine.Run(0.1f);
            Assert.False(Save.contentUnlocked);

            // Returns true once the purchase has started and is pending.
            Assert.True(EasyStoreKit.BuyProductWithIdentifier("content_pack", 1));
            EasyStoreKit.CancelPendingPurchase();
            Engine.Step();
            Assert.False(Save.contentUnlocked);
            // A cancelled purchase leaves the content locked and the button usable.
            Assert.True(lBuy.GetComponent<Button>().interactable);

            EasyStoreKit.BuyProductWithIdentifier("content_pack", 1);
            EasyStoreKit.CompletePendingPurchase();
            Engine.Run(0.1f);
            Assert.False(lBuy.GetComponent<Button>().interactable);
            Restart();
            // The restart shows the completed purchase was saved.
            Assert.True(Save.contentUnlocked && Save.iapPurchased);
        }

        [Fact]
        public void EachScreenArrivalIsReportedByItsNameAndTheStoreAlsoAsABrowse()
        {
            MenuManager lMenu = Menu2DScene.Compose();
            Engine.Step();
            // The start button, then 1.5 s, reaches the unlock screen. Sending slideIn then brings
            // the store screen.
            lMenu.onStartBtn();
            Engine.Run(1.5f);
            GameObject.Find("10.StoreScreen").SendMessage("slideIn");
            Engine.Run(1.5f);

            // Arriving at the store also logs a browse, before the store's own arrival event.
            Assert.Equal(new[] { "screen_arrive.unlockscreen", "purchase.browse_store", "screen_arrive.storescreen" },
                Upsight.Records.Where(r => r.call == "recordCustomEvent").Select(r => (string)r.args["eventName"]));
            // Screen events carry no properties.
            Assert.All(Upsight.Records.Where(r => r.call == "recordCustomEvent"), r => Assert.Null(r.args["properties"]));
        }

        private static TouchCodeReader Reader(out Button aUnlockButton)
        {
            new GameObject("SoundsPool").AddComponent<SoundsPool>();
            new GameObject(TouchCodeDevice.ResponderName).AddComponent<TouchDecode>();
            aUnlockButton = Rigs.Compose<Button>("TouchCodeBtn");
            TouchCodeReader lReader = Rigs.Compose<TouchCodeReader>("TouchCodeReader",
                ("dataset", Resources.Load<TouchCodeDataSet>("TouchCodeDataSet")),
                ("outputText", Rigs.Compose<Text>("Instructions")), ("touchCodeBtn", aUnlockButton.gameObject));
            // One step lets the reader start before touch code is enabled.
            Engine.Step();
            lReader.EnableTouchCode();
            return lReader;
        }

        [Fact]
        public void AnUnknownCardIsRefusedAndACardOfTheDataSetUnlocks()
        {
            TouchCodeReader lReader = Reader(out Button lUnlock);
            int lClicks = 0;
            // Counts clicks on the unlock button, because a successful card is expected to click
            // it exactly once.
            lUnlock.onClick.AddListener(() => lClicks++);

            TouchCodeDevice.FeedCaptured();
            TouchCodeDevice.FeedResult("unknown-card");
            Assert.False(Save.contentUnlocked);
            Assert.Equal(0, lClicks);
            Assert.Single(Events("touchcode.incorrect"));

            // A code that exists only in this test.
            TouchCodeCode lCode = new TouchCodeCode();
            // The card is matched by its "android" identifier.
            Engine.SetField(lCode, "android", "test-only-card");
            lCode.doesThisUnlockContent = true;
            TouchCodeDataSet lDataSet = ScriptableObject.CreateInstance<TouchCodeDataSet>();
            lDataSet.dataset = new[] { lCode };
            // The reader's dataset is replaced while the reader is running, and it is used for the
            // next scan.
            lReader.dataset = lDataSet;
            TouchCodeDevice.FeedCaptured();
            TouchCodeDevice.FeedResult("test-only-card");
            Assert.True(Save.touchcodeScanned && !Save.IsTemporaryTCUnlock());
            Assert.Equal(1, lClicks);
            // The refused card counted as the first attempt of the session, so this success is
            // attempt 2.
            Assert.Equal(2, Property(Events("touchcode.success").Single(), "session_attempt_count"));
            Assert.Equal("card", Upsight.GetUserAttributeString("unlock_method"));
        }

        private static void FailScans(int aCount)
        {
            // Each capture followed by a loss counts as one failed scan.
            for (int i = 0; i < aCount; i++)
            {
                TouchCodeDevice.FeedCaptured();
                TouchCodeDevice.FeedLost();
            }
        }

        [Fact]
        public void AfterTheMostFailedScansTheSettingsAllowTheAlternativeLogicGrantsATemporaryUnlock()
        {
            // A fixed seed makes any use of Unity's Random during the scans repeatable.
            Random.InitState(7);
            TouchCodeReader lReader = Reader(out Button lUnlock);
            Button lToggle = Rigs.Compose<Button>("ToggleLogic");
            Text lLabel = new GameObject("Label").AddComponent<Text>();
            lLabel.text = "Alternative logic";
            lLabel.transform.SetParent(lToggle.transform);
            lToggle.gameObject.AddComponent<TouchCodeLogicToggler>();
            Engine.Step();

            lToggle.onClick.Invoke();
            // The first click switches the alternative logic off, and the label shows it.
            Assert.Equal("Alternative logic OFF", lLabel.text);
            // With the alternative logic off, ten failed scans unlock nothing.
            FailScans(10);
            Assert.False(Save.contentUnlocked);

            lToggle.onClick.Invoke();
            Assert.True(Save.useAlternativeTCLogic);
            FailScans(7);
            Assert.False(Save.contentUnlocked);
            // The eighth failed scan with the alternative logic on grants the temporary unlock;
            // seven were not enough.
            FailScans(1);
            Assert.True(Save.contentUnlocked && Save.IsTemporaryTCUnlock());
            // Every failure is logged: 10 + 7 + 1 = 18.
            Assert.Equal(18, Events("touchcode.fail").Length);
            // The grant reports 8, the scans made with the alternative logic on, not all 18.
            Assert.Equal(8, Property(Events("soft_unlock.granted").Single(), "scan_count"));
        }
    }
}
