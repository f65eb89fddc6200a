using UnityEngine;
using UnityEngine.UI;
using RalraLia;
using GFramework;

public class MainMenuShopContent : ScrollMenuMiddleContent {

    public Button btnTinnyPack;
    public Button btnSmallPack;
    public Button btnMediumPack;
    public Button btnLargePack;
    public Button btnXLargePack;
    public Button btnHugePack;

    public Button btnConvertTinnyPack;
    public Button btnConvertMediumPack;
    public Button btnConvertHugePack;

    public Button mUpgradeMCBtn;
    
	// Use this for initialization
    void Start () {
        // Each pack button only forwards its item id; what is granted is left to PaymentManager.
        btnTinnyPack.onClick.AddListener(()=>{
            PaymentManager.instance.purchaseItemClick(PurchaseItems.PayDiamond002USD);
        });
        btnSmallPack.onClick.AddListener(()=>{
            PaymentManager.instance.purchaseItemClick(PurchaseItems.PayDiamond005USD);
        });
        btnMediumPack.onClick.AddListener(()=>{
            PaymentManager.instance.purchaseItemClick(PurchaseItems.PayDiamond010USD);
        });
        btnLargePack.onClick.AddListener(()=>{
            PaymentManager.instance.purchaseItemClick(PurchaseItems.PayDiamond025USD);
        });
        btnXLargePack.onClick.AddListener(()=>{
            PaymentManager.instance.purchaseItemClick(PurchaseItems.PayDiamond050USD);
        });
        btnHugePack.onClick.AddListener(()=>{
            PaymentManager.instance.purchaseItemClick(PurchaseItems.PayDiamond100USD);
        });

        // Conversion rates: 10 diamonds give 100 gold (10 per diamond), 20 give 300 and 100 give
        // 1500 (15 per diamond). With fewer diamonds than the price, the click does nothing.
        btnConvertTinnyPack.onClick.AddListener(()=>{
            if(UserProfile.instance.mDiamond >= 10){
                // The balance check comes first, so gold is only added when the matching diamond
                // payment can be covered.
                UserProfile.instance.AddGold(100);
                UserProfile.instance.PayDiamond(10);
            }
        });
        btnConvertMediumPack.onClick.AddListener(()=>{
            if(UserProfile.instance.mDiamond >= 20){
                UserProfile.instance.AddGold(300);
                UserProfile.instance.PayDiamond(20);
            }
        });
        btnConvertHugePack.onClick.AddListener(()=>{
            if(UserProfile.instance.mDiamond >= 100){
                UserProfile.instance.AddGold(1500);
                UserProfile.instance.PayDiamond(100);
            }
        });


        mUpgradeMCBtn.onClick.AddListener(()=>{
            PopUpManager.instance.PushPopup("PopupUpgrade");
        });
	}
}
