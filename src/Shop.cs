/*
 * Drives an item shop screen with four categories (ball, uniform, court and player model), each
 * browsed by an index into its property list. Opening the screen loads each index from the serials
 * stored in user data, records which main-FSM state led here and redraws the current tab. Each
 * Update method refreshes the name, description, lock overlay, preview and buy/use/free tab, and
 * equips the shown item into user data when it is purchased, or free and unlocked. Unlock and
 * purchase spend a cost through user data, record the serial and redraw; a failed spend shows a
 * shortage notice, and user data is saved on disable.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour {
    public DCTab shopBtnTab;
    public DCCostControl costControl;
    public DCCostControl unlockCostControl;

    public Text itemNameText;
    public Text itemDescriptionText;

    /// <summary>
    /// Overlay objects shown together while the current item is locked and hidden together
    /// otherwise.
    /// </summary>
    public GameObject[] lockedDisplay;
    public Text itemUnlockText;


    /// <summary>
    /// Positions in each category's property list, set from the equipped serials in OnEnable and
    /// moved by Next and Prev without clamping here.
    /// </summary>
    private int playerModelIndex;
    private int ballIndex;
    private int uniformIndex;
    private int courtIndex;

    /// <summary>
    /// False during the first Update call of each enable and true afterwards; passed to
    /// CameraControl.Select as its second argument.
    /// </summary>
    private bool isStarted;

    /// <summary>
    /// Main-FSM state the shop was entered from, kept across credit-shop visits so Back can return
    /// to the right screen.
    /// </summary>
    private string prevState;

    /// <summary>
    /// One of "ball", "uniform", "court" or "player"; any other value makes OnEnable fall back to
    /// "ball", and Next and Prev ignore it.
    /// </summary>
    [HideInNormalInspector]
    public string currentTab;

    /// <summary>
    /// Redraws the ball tab: camera view 1, texts, lock overlay, preview model and the action tab.
    /// The item counts as unlocked when its serial is unlocked, its unlock cost is free, or it has
    /// no unlock condition; for example a ball with unlockType none never shows the overlay,
    /// whatever its unlock cost.
    /// </summary>
    private void UpdateBall()
    {
        CameraControl.Instance.Select(1, isStarted);

        BallProperty ballProperty = BallProperty.GetItemAt(ballIndex);

        itemNameText.text = ballProperty.fullName;
        itemDescriptionText.text = ballProperty.itemAbility.GetAbilityString();
        if (DataClass.Instance.userData.IsUnlocked(ballProperty.serial) || ballProperty.unlockCost.type == DCCostType.free || ballProperty.unlockCond.unlockType == UnlockType.none)
        {
            foreach (var item in lockedDisplay)
            {
                item.SetActive(false);
            }
        }
        else
        {
            foreach (var item in lockedDisplay)
            {
                item.SetActive(true);
            }
            itemUnlockText.text = ballProperty.unlockCond.GetUnlockCondString();
            // The unlock cost is set only while the item is locked; otherwise the control keeps
            // its previous cost.
            unlockCostControl.Cost = ballProperty.unlockCost;
        }

        PrepareModel.Instance.UpdateBallModel(ballProperty.prefab);

        // Tab 0 is buy, 1 is use and 2 is free. A purchased item is equipped immediately, so just
        // browsing onto it changes the saved ball serial.
        if (DataClass.Instance.userData.IsPurchasedItem(ballProperty.serial))
        {
            shopBtnTab.TabSelect(1); //use
            DataClass.Instance.userData.ballSerial = ballProperty.serial;
        }
        else if (ballProperty.cost.type == DCCostType.free)
        {
            shopBtnTab.TabSelect(2); //free
            // A free item is equipped only if it also passes the unlock test, checked here against
            // unlockedList directly. A free but locked ball shows tab 2 without being equipped.
            if (DataClass.Instance.userData.unlockedList.Contains(ballProperty.serial) || ballProperty.unlockCost.type == DCCostType.free || ballProperty.unlockCond.unlockType == UnlockType.none)
            {
                DataClass.Instance.userData.ballSerial = ballProperty.serial;
            }
        }
        else //buy
        {
            shopBtnTab.TabSelect(0);
            // Only the buy branch updates costControl; the use and free tabs leave it unchanged.
            costControl.Cost = ballProperty.cost;
        }

    }

    /// <summary>
    /// Same flow as UpdateBall for uniforms, with camera view 2. The preview needs both the current
    /// player model and the uniform, so it depends on both indices.
    /// </summary>
    private void UpdateUniform()
    {
        CameraControl.Instance.Select(2, isStarted);

        PlayerModelProperty modelProperty = PlayerModelProperty.GetItemAt(playerModelIndex);
        UniformProperty uniformProperty = UniformProperty.GetItemAt(uniformIndex);

        itemNameText.text = uniformProperty.fullName;
        itemDescriptionText.text = uniformProperty.itemAbility.GetAbilityString();

        if (DataClass.Instance.userData.IsUnlocked(uniformProperty.serial) || uniformProperty.unlockCost.type == DCCostType.free || uniformProperty.unlockCond.unlockType == UnlockType.none)
        {
            foreach (var item in lockedDisplay)
            {
                item.SetActive(false);
            }
        }
        else
        {
            foreach (var item in lockedDisplay)
            {
                item.SetActive(true);
            }
            itemUnlockText.text = uniformProperty.unlockCond.GetUnlockCondString();
            unlockCostControl.Cost = uniformProperty.unlockCost;
        }

        // GetUniformMat takes the model serial, pairing the uniform's material with the currently
        // selected body.
        PrepareModel.Instance.UpdatePlayerModel(modelProperty.prefab, uniformProperty.GetUniformMat(modelProperty.serial));

        if (DataClass.Instance.userData.IsPurchasedItem(uniformProperty.serial))
        {
            shopBtnTab.TabSelect(1); //use
            DataClass.Instance.userData.uniformSerial = uniformProperty.serial;
        }
        else if (uniformProperty.cost.type == DCCostType.free)
        {
            shopBtnTab.TabSelect(2); //free
            if (DataClass.Instance.userData.unlockedList.Contains(uniformProperty.serial) || uniformProperty.unlockCost.type == DCCostType.free || uniformProperty.unlockCond.unlockType == UnlockType.none)
            {
                DataClass.Instance.userData.uniformSerial = uniformProperty.serial;
            }
        }
        else //buy
        {
            shopBtnTab.TabSelect(0);
            costControl.Cost = uniformProperty.cost;
        }
    }

    /// <summary>
    /// Same flow as UpdateBall for courts, with camera view 3. The preview is drawn by
    /// BackgroundControl from the court serial instead of from a prefab.
    /// </summary>
    private void UpdateCourt()
    {
        CameraControl.Instance.Select(3, isStarted);

        CourtProperty courtProperty = CourtProperty.GetItemAt(courtIndex);

        itemNameText.text = courtProperty.fullName;
        itemDescriptionText.text = courtProperty.itemAbility.GetAbilityString();

        if (DataClass.Instance.userData.IsUnlocked(courtProperty.serial) || courtProperty.unlockCost.type == DCCostType.free || courtProperty.unlockCond.unlockType == UnlockType.none)
        {
            foreach (var item in lockedDisplay)
            {
                item.SetActive(false);
            }
        }
        else
        {
            foreach (var item in lockedDisplay)
            {
                item.SetActive(true);
            }
            itemUnlockText.text = courtProperty.unlockCond.GetUnlockCondString();
            unlockCostControl.Cost = courtProperty.unlockCost;
        }

        BackgroundControl.Instance.DisplayCourt(courtProperty.serial);

        if (DataClass.Instance.userData.IsPurchasedItem(courtProperty.serial))
        {
            shopBtnTab.TabSelect(1); //use
            DataClass.Instance.userData.courtSerial = courtProperty.serial;
        }
        else if (courtProperty.cost.type == DCCostType.free)
        {
            shopBtnTab.TabSelect(2); //free
            if (DataClass.Instance.userData.unlockedList.Contains(courtProperty.serial) || courtProperty.unlockCost.type == DCCostType.free || courtProperty.unlockCond.unlockType == UnlockType.none)
            {
                DataClass.Instance.userData.courtSerial = courtProperty.serial;
            }
        }
        else //buy
        {
            shopBtnTab.TabSelect(0);
            costControl.Cost = courtProperty.cost;
        }

    }

    /// <summary>
    /// Same flow as UpdateUniform, with camera view 4. Texts, lock state, cost and equipping come
    /// from the player model; the uniform index only supplies the preview material.
    /// </summary>
    private void UpdatePlayer()
    {
        CameraControl.Instance.Select(4, isStarted);

        var modelProperty = PlayerModelProperty.GetItemAt(playerModelIndex);
        var uniformProperty = UniformProperty.GetItemAt(uniformIndex);
        itemNameText.text = modelProperty.fullName;
        itemDescriptionText.text = modelProperty.itemAbility.GetAbilityString();

        if (DataClass.Instance.userData.IsUnlocked(modelProperty.serial) || modelProperty.unlockCost.type == DCCostType.free || modelProperty.unlockCond.unlockType == UnlockType.none)
        {
            foreach (var item in lockedDisplay)
            {
                item.SetActive(false);
            }
        }
        else
        {
            foreach (var item in lockedDisplay)
            {
                item.SetActive(true);
            }
            itemUnlockText.text = modelProperty.unlockCond.GetUnlockCondString();
            unlockCostControl.Cost = modelProperty.unlockCost;
        }

        PrepareModel.Instance.UpdatePlayerModel(modelProperty.prefab, uniformProperty.GetUniformMat(modelProperty.serial));

        if (DataClass.Instance.userData.IsPurchasedItem(modelProperty.serial))
        {
            shopBtnTab.TabSelect(1); //use
            DataClass.Instance.userData.modelSerial = modelProperty.serial;
        }
        else if (modelProperty.cost.type == DCCostType.free)
        {
            shopBtnTab.TabSelect(2); //free
            if (DataClass.Instance.userData.unlockedList.Contains(modelProperty.serial) || modelProperty.unlockCost.type == DCCostType.free || modelProperty.unlockCond.unlockType == UnlockType.none)
            {
                DataClass.Instance.userData.modelSerial = modelProperty.serial;
            }
        }
        else //buy
        {
            shopBtnTab.TabSelect(0);
            costControl.Cost = modelProperty.cost;
        }
    }

    /// <summary>
    /// Returns early without DataClass. Otherwise all four indices are rebuilt from the equipped
    /// serials, so a position browsed to but not equipped on a previous visit is dropped.
    /// </summary>
    void OnEnable()
    {
        if (DataClass.Instance == null)
        {
            return;
        }

        playerModelIndex = PlayerModelProperty.GetIndexOf(DataClass.Instance.userData.modelSerial);
        ballIndex = BallProperty.GetIndexOf(DataClass.Instance.userData.ballSerial);
        uniformIndex = UniformProperty.GetIndexOf(DataClass.Instance.userData.uniformSerial);
        courtIndex = CourtProperty.GetIndexOf(DataClass.Instance.userData.courtSerial);

        // Needs a main FSM named "mainFsm" with a previous state. Coming back from "creditShop"
        // keeps the earlier prevState, so a trip from shop to credit shop and back still lets Back
        // return to, say, "versusPrepare".
        var parentFsm = GameObjectProvider.Instance.GetFSM("mainFsm");
        if (parentFsm.Fsm.PreviousActiveState.Name != "creditShop")
        {
            prevState = parentFsm.Fsm.PreviousActiveState.Name;
        }
        // Reopens the tab left from the last visit; a null or unknown value on first opening
        // resets to "ball".
        switch (currentTab)
        {
            case "ball":
                UpdateBall();
                break;
            case "uniform":
                UpdateUniform();
                break;
            case "court":
                UpdateCourt();
                break;
            case "player":
                UpdatePlayer();
                break;
            default:
                currentTab = "ball";
                UpdateBall();
                    break;
        }

        // Set after the first Update so that call passes false to CameraControl.Select and later
        // calls pass true.
        isStarted = true;
    }

    /// <summary>
    /// Maps the remembered entry state to a back event on the main FSM; any other state, or none
    /// recorded, sends BACK_TITLE.
    /// </summary>
    public void ButtonAct_Back()
    {
        switch (prevState)
        {
            case "versusPrepare":
                GameObjectProvider.Instance.GetFSM("mainFsm").SendEvent("BACK_VERSUS");
                break;
            case "arcadePrepare":
                GameObjectProvider.Instance.GetFSM("mainFsm").SendEvent("BACK_ARCADE");
                break;
            case "lastBallPrepare":
                GameObjectProvider.Instance.GetFSM("mainFsm").SendEvent("BACK_LASTBALL");
                break;
            default:
                GameObjectProvider.Instance.GetFSM("mainFsm").SendEvent("BACK_TITLE");
                break;
        }
    }

    /// <summary>
    /// The Update methods read only the indices, so currentTab can be set after the redraw without
    /// changing what is shown.
    /// </summary>
    public void ButtonAct_Ball()
    {
        UpdateBall();
        currentTab = "ball";
    }

    public void ButtonAct_Uniform()
    {
        UpdateUniform();
        currentTab = "uniform";
    }

    public void ButtonAct_Court()
    {
        UpdateCourt();
        currentTab = "court";
    }

    public void ButtonAct_Player()
    {
        UpdatePlayer();
        currentTab = "player";
    }

    /// <summary>
    /// Steps the current category's index by one and redraws. The index is passed to GetItemAt as
    /// is, with no wrap or clamp in this class. Unknown tab values do nothing.
    /// </summary>
    public void ButtonAct_Next()
    {
        switch (currentTab)
        {
            case "ball":
                ballIndex++;
                UpdateBall();
                break;
            case "uniform":
                uniformIndex++;
                UpdateUniform();
                break;
            case "court":
                courtIndex++;
                UpdateCourt();
                break;
            case "player":
                playerModelIndex++;
                UpdatePlayer();
                break;
        }
    }

    /// <summary>
    /// Mirror of ButtonAct_Next, stepping the index back by one.
    /// </summary>
    public void ButtonAct_Prev()
    {
        switch (currentTab)
        {
            case "ball":
                ballIndex--;
                UpdateBall();
                break;
            case "uniform":
                uniformIndex--;
                UpdateUniform();
                break;
            case "court":
                courtIndex--;
                UpdateCourt();
                break;
            case "player":
                playerModelIndex--;
                UpdatePlayer();
                break;
        }
    }

    /// <summary>
    /// Looks up the shown item's unlock cost only to display it in the confirmation dialogue;
    /// nothing is spent here. If currentTab matches no case, the dialogue gets a
    /// default-constructed cost.
    /// </summary>
    public void ButtonAct_Unlock()
    {
        var cost = new DCCost();

        switch (currentTab)
        {
            case "ball":
                cost = BallProperty.GetItemAt(ballIndex).unlockCost;
                break;

            case "uniform":
                cost = UniformProperty.GetItemAt(uniformIndex).unlockCost;
                break;
            case "court":
                cost = CourtProperty.GetItemAt(courtIndex).unlockCost;
                break;

            case "player":
                cost = PlayerModelProperty.GetItemAt(playerModelIndex).unlockCost;
                break;

        }

        var unlock = GameObjectProvider.Instance.InstancePrefab("dlgCost", null, "UIAnchor").GetComponent<CostDialogue>();
        unlock.Init(Localization.Get("immediatlyUnlock"), "img-lock-deco", Localization.Get("immediatlyUnlockDesc"), Localization.Get("unlock"), Localization.Get("cancel"), cost,
            i =>
            {
                // Only button index 0 calls Unlock; any other index does nothing here.
                if (i == 0)
                {
                    Unlock();
                }
            }
        );



    }




    /// <summary>
    /// Spends the shown item's unlock cost. When ConsumeCost reports success, adds the serial to
    /// unlockedList and opens that category's unlock notice, passing the matching Update method as
    /// a callback. The serial is re-read from the property list at each use, so the index must not
    /// change in between. On failure, or with an unknown tab, isSuccess stays false and the
    /// shortage notice for the cost type appears.
    /// </summary>
    public void Unlock()
    {
        var cost = new DCCost();
        var isSuccess = false;
        switch (currentTab)
        {
            case "ball":
                cost = BallProperty.GetItemAt(ballIndex).unlockCost;
                if (DataClass.Instance.userData.ConsumeCost(cost))
                {
                    // Adding the serial makes the next UpdateBall treat the ball as unlocked,
                    // hiding the overlay and letting ButtonAct_Purchase proceed.
                    DataClass.Instance.userData.unlockedList.Add(BallProperty.GetItemAt(ballIndex).serial);
                    var notice = GameObjectProvider.Instance.InstancePrefab("dlgUnlockBall", null, "UIAnchor").GetComponent<NoticeBallUnlock>();
                    notice.Init(BallProperty.GetItemAt(ballIndex).serial, UpdateBall, null);
                    isSuccess = true;
                    GPAnalyticsManager.Instance.SendEvent("shop", "unlock Ball", BallProperty.GetItemAt(ballIndex).serial);
                }
                break;

            case "uniform":
                cost = UniformProperty.GetItemAt(uniformIndex).unlockCost;
                if (DataClass.Instance.userData.ConsumeCost(cost))
                {
                    DataClass.Instance.userData.unlockedList.Add(UniformProperty.GetItemAt(uniformIndex).serial);
                    var notice = GameObjectProvider.Instance.InstancePrefab("dlgUnlockUniform", null, "UIAnchor").GetComponent<NoticeUniformUnlock>();
                    notice.Init(UniformProperty.GetItemAt(uniformIndex).serial, UpdateUniform, null);
                    isSuccess = true;
                    GPAnalyticsManager.Instance.SendEvent("shop", "unlock Uniform", UniformProperty.GetItemAt(uniformIndex).serial);
                }
                break;

            case "court":
                cost = CourtProperty.GetItemAt(courtIndex).unlockCost;
                if (DataClass.Instance.userData.ConsumeCost(cost))
                {
                    DataClass.Instance.userData.unlockedList.Add(CourtProperty.GetItemAt(courtIndex).serial);
                    var notice = GameObjectProvider.Instance.InstancePrefab("dlgUnlockBG", null, "UIAnchor").GetComponent<NoticeBGUnlock>();
                    notice.Init(CourtProperty.GetItemAt(courtIndex).serial, UpdateCourt, null);
                    isSuccess = true;
                }
                break;

            case "player":
                cost = PlayerModelProperty.GetItemAt(playerModelIndex).unlockCost;
                if (DataClass.Instance.userData.ConsumeCost(cost))
                {
                    DataClass.Instance.userData.unlockedList.Add(PlayerModelProperty.GetItemAt(playerModelIndex).serial);
                    var notice = GameObjectProvider.Instance.InstancePrefab("dlgUnlockPlayer", null, "UIAnchor").GetComponent<NoticePlayerUnlock>();
                    notice.Init(PlayerModelProperty.GetItemAt(playerModelIndex).serial, UpdatePlayer, null);
                    isSuccess = true;
                    GPAnalyticsManager.Instance.SendEvent("shop", "unlock Player", PlayerModelProperty.GetItemAt(playerModelIndex).serial);
                }

                break;
        }
        if (!isSuccess) PopNotEnoughNotice(cost);

    }

    /// <summary>
    /// Buys the shown item in two steps. A locked item is refused with a lock notice and an early
    /// return, so no shortage notice follows. Otherwise the purchase cost is spent, and on success
    /// the serial goes into purchasedItem and the category is redrawn; that redraw sees the item as
    /// purchased, selects the use tab and equips it. A failed spend falls through to
    /// PopNotEnoughNotice.
    /// </summary>
    public void ButtonAct_Purchase()
    {
        var cost = new DCCost();
        var isSuccess = false;
        switch (currentTab)
        {
            case "ball":
                // Same unlock test as UpdateBall. For example, a ball that has a coin unlock cost
                // and a real unlock condition, and is not yet unlocked, is refused here.
                if (!(DataClass.Instance.userData.IsUnlocked(BallProperty.GetItemAt(ballIndex).serial) || BallProperty.GetItemAt(ballIndex).unlockCost.type == DCCostType.free || BallProperty.GetItemAt(ballIndex).unlockCond.unlockType == UnlockType.none))
                {
                    var showLock = GameObjectProvider.Instance.InstancePrefab("notice", null, "UIAnchor").GetComponent<Notice>();
                    showLock.Init(Localization.Get("lockItem"), "img-lock-deco", Localization.Get("lockItemDesc"), Localization.Get("ok"), null, null);
                    return;
                }

                cost = BallProperty.GetItemAt(ballIndex).cost;
                // ConsumeCost both checks and deducts. When it returns false nothing is recorded,
                // and the cost is used only to pick the notice.
                if (DataClass.Instance.userData.ConsumeCost(cost))
                {
                    DataClass.Instance.userData.purchasedItem.Add(BallProperty.GetItemAt(ballIndex).serial);
                    DCUtility.soundPopAtOrigin("up");
                    UpdateBall();
                    GPAnalyticsManager.Instance.SendEvent("shop", "buy Ball", BallProperty.GetItemAt(ballIndex).serial);
                    isSuccess = true;
                }
                break;

            case "uniform":
                if (!(DataClass.Instance.userData.IsUnlocked(UniformProperty.GetItemAt(uniformIndex).serial) || UniformProperty.GetItemAt(uniformIndex).unlockCost.type == DCCostType.free || UniformProperty.GetItemAt(uniformIndex).unlockCond.unlockType == UnlockType.none))
                {
                    var showLock = GameObjectProvider.Instance.InstancePrefab("notice", null, "UIAnchor").GetComponent<Notice>();
                    showLock.Init(Localization.Get("lockItem"), "img-lock-deco", Localization.Get("lockItemDesc"), Localization.Get("ok"), null, null);
                    return;
                }

                cost = UniformProperty.GetItemAt(uniformIndex).cost;
                if (DataClass.Instance.userData.ConsumeCost(cost))
                {
                    DataClass.Instance.userData.purchasedItem.Add(UniformProperty.GetItemAt(uniformIndex).serial);
                    DCUtility.soundPopAtOrigin("up");
                    UpdateUniform();
                    GPAnalyticsManager.Instance.SendEvent("shop", "buy Uniform", UniformProperty.GetItemAt(uniformIndex).serial);
                    isSuccess = true;
                }
                break;

            case "court":
                if (!(DataClass.Instance.userData.IsUnlocked(CourtProperty.GetItemAt(courtIndex).serial) || CourtProperty.GetItemAt(courtIndex).unlockCost.type == DCCostType.free || CourtProperty.GetItemAt(courtIndex).unlockCond.unlockType == UnlockType.none))
                {
                    var showLock = GameObjectProvider.Instance.InstancePrefab("notice", null, "UIAnchor").GetComponent<Notice>();
                    showLock.Init(Localization.Get("lockItem"), "img-lock-deco", Localization.Get("lockItemDesc"), Localization.Get("ok"), null, null);
                    return;
                }

                cost = CourtProperty.GetItemAt(courtIndex).cost;
                if (DataClass.Instance.userData.ConsumeCost(cost))
                {
                    DataClass.Instance.userData.purchasedItem.Add(CourtProperty.GetItemAt(courtIndex).serial);
                    DCUtility.soundPopAtOrigin("up");
                    UpdateCourt();
                    GPAnalyticsManager.Instance.SendEvent("shop", "buy Court", CourtProperty.GetItemAt(courtIndex).serial);
                    isSuccess = true;
                }
                break;

            case "player":
                if (!(DataClass.Instance.userData.IsUnlocked(PlayerModelProperty.GetItemAt(playerModelIndex).serial) || PlayerModelProperty.GetItemAt(playerModelIndex).unlockCost.type == DCCostType.free || PlayerModelProperty.GetItemAt(playerModelIndex).unlockCond.unlockType == UnlockType.none))
                {
                    var showLock = GameObjectProvider.Instance.InstancePrefab("notice", null, "UIAnchor").GetComponent<Notice>();
                    showLock.Init(Localization.Get("lockItem"), "img-lock-deco", Localization.Get("lockItemDesc"), Localization.Get("ok"), null, null);
                    return;
                }

                cost = PlayerModelProperty.GetItemAt(playerModelIndex).cost;
                if (DataClass.Instance.userData.ConsumeCost(cost))
                {
                    DataClass.Instance.userData.purchasedItem.Add(PlayerModelProperty.GetItemAt(playerModelIndex).serial);
                    DCUtility.soundPopAtOrigin("up");
                    UpdatePlayer();
                    isSuccess = true;
                }
                break;
        }
        if (!isSuccess) PopNotEnoughNotice(cost);
    }

    /// <summary>
    /// Chooses the shortage message by currency: coin and bucks each get their own notice, and any
    /// other cost type shows nothing.
    /// </summary>
    private void PopNotEnoughNotice(DCCost cost)
    {
        switch (cost.type)
        {
            case DCCostType.coin:
                var noticeCoin = GameObjectProvider.Instance.InstancePrefab("notice", null, "UIAnchor").GetComponent<Notice>();
                noticeCoin.Init(Localization.Get("noCoins"), "img-coinItem01", Localization.Get("needCoins"), Localization.Get("ok"), null, null);
                break;

            case DCCostType.bucks:
                var noticeBucks = GameObjectProvider.Instance.InstancePrefab("notice", null, "UIAnchor").GetComponent<Notice>();
                noticeBucks.Init(Localization.Get("noBucks"), "img-bucksItem01", Localization.Get("needBucks"), Localization.Get("ok"), null, null);
                break;
        }

    }

    /// <summary>
    /// Resetting isStarted makes the first camera selection of the next enable pass false again.
    /// Saving here persists equips made just by browsing, as well as unlocks and purchases.
    /// </summary>
    private void OnDisable()
    {
        isStarted = false;

        if (DataClass.Instance != null) DataClass.Instance.SaveUserData();

    }


}
