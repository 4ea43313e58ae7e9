// The IAP demo scene (DRARITEC.Purchasing.Demo) as the host builds it: a canvas with DemoMain, whose serialized buy
// buttons and promo popup are the blank children its fields get (buyConsumable, buyNonConsumable, buySubscription,
// promoPopup with its promoPurchaseInfo text), each button given the label text DemoMain writes; plus the buttons the
// scene wires to the public handlers: Restore, CheckPromo, and the popup's Continue and Cancel.
using DRARITEC.Purchasing.Demo;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class IapDemoScene
{
    public const string Name = "IapDemo";

    public static void Build(Scene scene)
    {
        var demo = new GameObject("Canvas", typeof(Canvas)).AddComponent<DemoMain>();
        foreach (var button in demo.GetComponentsInChildren<Button>(true)) Label(button);
        NewButton(demo.transform, "Restore", demo.OnRestorePurchases);
        NewButton(demo.transform, "CheckPromo", demo.CheckDelayedPromoPurchases);
        var popup = demo.GetComponentInChildren<PromoPurchasePopup>(true);
        NewButton(popup.transform, "Continue", popup.ContinuePromoPurchase);
        NewButton(popup.transform, "Cancel", popup.CancelPromoPurchase);
    }

    static void NewButton(Transform parent, string name, UnityAction onClick)
    {
        var go = new GameObject(name, typeof(Button));
        go.transform.SetParent(parent, false);
        go.GetComponent<Button>().onClick.AddListener(onClick);
        Label(go.GetComponent<Button>());
    }

    static void Label(Button button)
    {
        var label = new GameObject("Text", typeof(Text));
        label.transform.SetParent(button.transform, false);
        label.GetComponent<Text>().text = button.name;
    }
}
