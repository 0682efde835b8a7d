// Builds the Garage scene, as its scene file would hold it: the persistent GameContext with the
// car prefabs and sounds, and the canvas with the menu, car, map, shop, settings, sign-in and
// lucky-wheel panels. Each panel's widgets sit under its UIGameObject; the leaves that the code
// only reads are left to the scene's field filling under that same object.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// GameHost.Start stores Build in Engine.Scenes under the name "Garage" before it loads that scene.
/// </summary>
public static class GarageScene
{
    /// <summary>
    /// The order is kept in GameContext.prefabs: element i of that array is the PlayShare of the
    /// car named Cars[i], so a car's index here is its index there. All seven are built as player
    /// cars.
    /// </summary>
    public static readonly string[] Cars = { "Freque", "Twilight Baron", "Big Dipper", "Aurora", "Falcon", "Glory Knight", "Vortex" };
    /// <summary>
    /// The four AI names become GameContext.AICars in the same order. They are tagged "AI" and get
    /// no PlayShare, materials or light.
    /// </summary>
    public static readonly string[] AICars = { "Sharp", "Riptide", "Thunderbirds", "Warden" };

    /// <summary>
    /// Steps run in a fixed order where one builder reads another's result. BuildCars returns its
    /// CarsView because BuildBonus puts cars.btnBack into the wheel's btnActives. btnBack is not
    /// set in BuildCars itself, so it has to be filled by the time BuildBonus reads it.
    /// </summary>
    public static void Build()
    {
        BuildContext();
        // The linear curve maps each time from 0 to 1 to the same value.
        Obj("UIAnimation", null, typeof(UIAnimation)).GetComponent<UIAnimation>().anic = AnimationCurve.Linear(0, 0, 1, 1);
        Obj("SocialAndroid", null, typeof(SocialAndroid));
        // One stage object is shared: CarsView puts its camera pivot, CarPos and floor under it,
        // MapView keeps it as carContatiner and ShopView keeps it as CarPos.
        GameObject stage = Obj("CarStage", null);
        Transform canvas = UI("Canvas", null, typeof(CanvasScaler)).transform;
        // BuildMap and BuildShop put the level card and shop item templates under this inactive
        // holder on the canvas, which keeps them out of sight.
        GameObject templates = Off(UI("Prefabs", canvas));
        CarsView cars = BuildCars(canvas, stage);
        BuildMap(canvas, templates.transform, stage);
        BuildShop(canvas, templates.transform, stage);
        BuildSettings(canvas);
        BuildShare(canvas);
        BuildBonus(canvas, cars);
        BuildMenu(canvas);
        TouchScene.Build();
    }

    /// <summary>The persistent root: managers, sounds, and the car prefabs under an inactive holder.</summary>
    static void BuildContext()
    {
        GameObject root = Obj("GameContext", null);
        // Every car is created under this holder, which is inactive, so none of them is active in
        // the hierarchy; they serve only as templates.
        Transform holder = Off(Obj("Prefabs", root.transform)).transform;
        GameContext context = root.AddComponent<GameContext>();
        root.AddComponent<SoundManager>().ResDir = "Sounds/";
        root.AddComponent<TimeWJ>();
        // prefabs holds PlayShare components while AICars holds whole GameObjects. Only player
        // cars get a PlayShare, so this Select suits only the player list.
        context.prefabs = Cars.Select(n => Car(n, holder, true).GetComponent<PlayShare>()).ToArray();
        context.AICars = AICars.Select(n => Car(n, holder, false)).ToArray();
    }

    static GameObject Car(string name, Transform holder, bool player)
    {
        // Both kinds of car share the controller, the AI controller, the map marker, the flames
        // and the sound sources. The player flag only adds the "Player" tag, the PlayShare with
        // its two materials, and an inactive Light.
        GameObject car = Obj(name, holder);
        car.tag = player ? "Player" : "AI";
        if (player)
        {
            PlayShare share = car.AddComponent<PlayShare>();
            // Each car gets its own body and spoiler Material instance, named after the car, so a
            // colour set on one car's material does not reach another car.
            share.bodyMaterial = new Material { name = name + " body" };
            share.spoilerMaterial = new Material { name = name + " spoiler" };
            Off(Obj("Light", car.transform));
        }
        RCC_CarControllerV3 controller = car.AddComponent<RCC_CarControllerV3>();
        // Player cars get an AI controller too, linked to the same RCC_CarControllerV3 on the car.
        car.AddComponent<RCC_AICarController>().carController = controller;
        car.AddComponent<MapMarker>();
        // Both flames start inactive, and the controller keeps only their GameObjects.
        controller.Flame1 = Off(Obj("Flame1", car.transform));
        controller.Flame2 = Off(Obj("Flame2", car.transform));
        controller.NOSSound = Obj("NOSSound", car.transform).AddComponent<AudioSource>();
        controller.engineSoundOn = Obj("EngineSound", car.transform).AddComponent<AudioSource>();
        return car;
    }

    /// <summary>A message window: dialog, award popup and toast, each in its own container.</summary>
    public static MessageWindow Messages(Transform parent)
    {
        MessageWindow window = UI("MessageWindow", parent).AddComponent<MessageWindow>();
        // The dialog (tanchang) and the award popup (Props) start inactive, while the toast
        // container tusi is left active.
        window.tanchang = Off(UI("tanchang", window.transform));
        window.txtMessageTanKuang = Txt("txtMessageTanKuang", window.tanchang.transform);
        window.btnBuy = Btn("btnBuy", window.tanchang.transform);
        window.btnCanel = Btn("btnCanel", window.tanchang.transform);
        window.Props = Off(UI("Props", window.transform));
        window.gift = Img("gift", window.Props.transform);
        window.giftnum = Txt("giftnum", window.Props.transform);
        window.btnClose = Btn("btnClose", window.Props.transform);
        window.tusi = UI("tusi", window.transform);
        window.txtMessageTuSi = Txt("txtMessageTuSi", window.tusi.transform);
        return window;
    }

    static void BuildMenu(Transform canvas)
    {
        // Panel gives the view and, through ui, the object its widgets go under. ui is switched
        // off at once, so the panel starts hidden.
        MenuView menu = Panel<MenuView>("MenuView", canvas, out Transform ui);
        ui.gameObject.SetActive(false);
        Transform games = UI("Games", ui).transform;
        menu.btnGame1 = Btn("btnGame1", games);
        menu.btnGame2 = Btn("btnGame2", games);
        // The message window and the sign-in board go under the view's own transform rather than
        // under ui.
        menu.messageWindow = Messages(menu.transform);
        Sign sign = UI("Sign", menu.transform).AddComponent<Sign>();
        sign.Geteds = new Image[7];
        sign.Locked = new Image[7];
        // One entry per day: Geteds[i] and Locked[i] belong to day i+1. Only the first label is
        // plain "Text"; for i = 2 the object is "Text (2)" and reads "DAY 3".
        for (int i = 0; i < 7; i++)
        {
            Transform day = UI("Day" + (i + 1), sign.transform).transform;
            Txt(i == 0 ? "Text" : "Text (" + i + ")", day, "DAY " + (i + 1));
            sign.Geteds[i] = Img("Geted", day);
            sign.Locked[i] = Img("Locked", day);
        }
        sign.btnSign = Btn("btnSign", sign.transform);
        sign.btnClose = Btn("btnClose", sign.transform);
        menu.sign = sign;
        // Field filling comes last, after every widget set by hand exists under ui.
        SceneFields.Fill(menu, ui);
    }

    static CarsView BuildCars(Transform canvas, GameObject stage)
    {
        CarsView cars = Panel<CarsView>("CarsView", canvas, out Transform ui);
        ui.gameObject.SetActive(false);
        cars.dragCamera = UI("dragCamera", ui).AddComponent<DragCamera>();
        // The pivot lies on the 3D stage, not on the canvas. The garage camera sits 2 units above
        // it and 7 behind, so turning the pivot with CameraRotate swings the camera around it.
        Transform pivot = Obj("CameraPivot", stage.transform).transform;
        cars.ccr = pivot.gameObject.AddComponent<CameraRotate>();
        Obj("GarageCamera", pivot, typeof(Camera)).transform.localPosition = new Vector3(0, 2, -7);
        cars.CarPos = Obj("CarPos", stage.transform).transform;
        cars.scr = Obj("Floor", stage.transform).AddComponent<ScrollingUVs>();
        // The scrolling floor gets one material of its own in a one-element array.
        cars.scr.mat = new[] { new Material { name = "floor" } };
        cars.CoinBoxButton = new Texture2D(64, 64) { name = "CoinBoxButton" };
        Transform nameAndRate = UI("CarnameAndrate", ui).transform;
        cars.txtCarName = Txt("txtCarName", nameAndRate);
        cars.imgLevel = Img("imgLevel", nameAndRate);
        cars.carLevel = Sprs("carLevel", 6);
        cars.objLock = UI("objLock", ui).GetComponent<RectTransform>();
        cars.btnBuyCar = Btn("btnBuyCar", cars.objLock);
        cars.txtCarCoin = Txt("txtCarCoin", cars.objLock);
        // ConisOrDia holds a single image; coin and dia below are the two sprites for it.
        cars.ConisOrDia = new[] { Img("imgCoinOrDia", cars.objLock) };
        cars.coin = Spr("coin");
        cars.dia = Spr("dia");
        cars.imgCarInfo = Img("imgCarInfo", ui);
        // Set puts each widget into the CarsView field that has the same name as the object, so
        // every name in these lists has to match a field.
        foreach (string n in new[] { "imgSpeed", "imgBrake", "imgFuel", "imgAcc" }) Set(cars, n, Img(n, cars.imgCarInfo.transform));
        foreach (string n in new[] { "txtMaxSpeed", "txtAcc", "txtBrake", "txtMaxFuel" }) Set(cars, n, Txt(n, cars.imgCarInfo.transform));
        cars.imgUp = Img("imgUp", ui);
        foreach (string n in new[] { "btnUpSpeed", "btnUpBrake", "btnUpFuel", "btnUpAcc" }) Set(cars, n, Btn(n, cars.imgUp.transform));
        // Each upgrade row: current and next bars, current and next values, price and its currency.
        foreach (string n in new[] { "Speed", "Brake", "Nos", "Acc" }) foreach (string f in new[] { "imgUp", "imgNext" }) Set(cars, f + n, Img(f + n, cars.imgUp.transform));
        // Three texts per stat, in this order: current value, next value and upgrade price, for
        // speed, brake, fuel and acceleration.
        foreach (string n in new[] { "txtCurrentSpeed", "txtNextSpeed", "txtSpeedUpCoins", "txtCurrentBrake", "txtNextBrake", "txtBrakeUpCoins", "txtCurrentFuel", "txtNextFuel", "txtFuelUpCoins", "txtCurrentAcc", "txtNextAcc", "txtAccUpCoins" }) Set(cars, n, Txt(n, cars.imgUp.transform));
        foreach (string n in new[] { "imgSpeedUpPrice", "imgBrakeUpPrice", "imgFuelUpPrice", "imgAccUpPrice" }) Set(cars, n, Img(n, cars.imgUp.transform));
        cars.imgColor = Img("imgColor", ui);
        // Six swatches. Button i and its lock image imgColorlocked[i] share the index, and each
        // lock is a child of its button.
        Color[] swatches = { Color.red, Color.blue, Color.green, Color.yellow, Color.black, Color.white };
        cars.btnColors = new Button[swatches.Length];
        cars.imgColorlocked = new Image[swatches.Length];
        for (int i = 0; i < swatches.Length; i++)
        {
            cars.btnColors[i] = Btn("btnColor" + i, cars.imgColor.transform);
            cars.btnColors[i].image.color = swatches[i];
            cars.imgColorlocked[i] = Img("imgColorlocked", cars.btnColors[i].transform);
        }
        cars.btnApplyColor = Btn("btnApplyColor", cars.imgColor.transform);
        cars.btnColorInit = Btn("btnColorInit", cars.imgColor.transform);
        cars.btnRemoveAds = Btn("btnRemoveAds", ui);
        // The remove-ads button carries a GoodMono whose btnClick is that same button.
        cars.btnRemoveAds.gameObject.AddComponent<GoodMono>().btnClick = cars.btnRemoveAds;
        foreach (string n in new[] { "txtPlayerCoins", "txtPlayerTickets", "txtPlayerNos" }) Set(cars, n, Txt(n, ui, "0"));
        SceneFields.Fill(cars, ui);
        return cars;
    }

    static void BuildMap(Transform canvas, Transform templates, GameObject stage)
    {
        MapView map = Panel<MapView>("MapView", canvas, out Transform ui);
        ui.gameObject.SetActive(false);
        map.carContatiner = stage;
        map.mapContainer = UI("mapContainer", ui).transform;
        // Three episodes: the button, name and lock arrays and the map and exam sprite sets below
        // are all sized 3, so they change together.
        int episodes = 3;
        map.btnEpisodes = new Button[episodes];
        map.txtEpisodeNames = new Text[episodes];
        map.imgEpisodeLocked = new Image[episodes];
        for (int i = 0; i < episodes; i++)
        {
            map.btnEpisodes[i] = Btn("btnEpisode" + i, map.mapContainer);
            map.txtEpisodeNames[i] = Txt("txtEpisodeName" + i, map.btnEpisodes[i].transform);
            map.imgEpisodeLocked[i] = Img("imgEpisodeLocked", map.btnEpisodes[i].transform);
        }
        map.mapSprites = Sprs("map", 3);
        map.examMapSprites = Sprs("exam", 3);
        map.imgLevelCotiner = Img("imgLevelCotiner", ui);
        // levelContainer sits inside imgLevelCotiner, which is switched off below, so the level
        // list starts hidden with it.
        map.levelContainer = UI("levelContainer", map.imgLevelCotiner.transform).GetComponent<RectTransform>();
        map.imgCurrentMap = Img("imgCurrentMap", map.imgLevelCotiner.transform);
        map.txtEpisodeName = Txt("txtEpisodeName", map.imgLevelCotiner.transform);
        map.imgLevelCotiner.gameObject.SetActive(false);
        map.LevelCotinerHide = UI("LevelCotinerHide", ui).GetComponent<RectTransform>();
        // LevelCotinerHide is placed 1400 units left of its parent's origin.
        map.LevelCotinerHide.localPosition = new Vector3(-1400, 0, 0);
        map.imgExam = Img("imgExam", ui);
        foreach (string n in new[] { "txtExamName", "txtLevelName", "txtExemDes", "txtDes", "txtPrize" }) Set(map, n, Txt(n, map.imgExam.transform));
        map.imgExamMap = Img("imgExamMap", map.imgExam.transform);
        map.imgPrize = Img("imgPrize", map.imgExam.transform);
        map.btnExam = Btn("btnExam", map.imgExam.transform);
        map.btnClose = Btn("btnClose", map.imgExam.transform);
        // The exam dialog starts hidden, like the level container.
        map.imgExam.gameObject.SetActive(false);
        map.coin = Spr("coin");
        map.diamond = Spr("diamond");
        // MapView keeps the level card template as selectMap; the card lives under the inactive
        // templates holder.
        map.selectMap = LevelCard(templates);
        // The loading overlay: its third RectTransform carries the loading label.
        map.Load = Off(UI("Load", ui, typeof(Image)));
        LoadImg loader = map.Load.AddComponent<LoadImg>();
        loader.imgload = Img("imgload", map.Load.transform);
        // txtLoading is created right after imgload. Counting Load itself, that makes it the third
        // RectTransform, which is where the loading label is taken from, so this order must stay.
        Txt("txtLoading", map.Load.transform);
        loader.txtName = Txt("txtName", map.Load.transform);
        loader.txtDesc = Txt("txtDesc", map.Load.transform);
        loader.txtPrice = Txt("txtPrice", map.Load.transform);
        loader.mapSprite = Sprs("loading", 3);
        SceneFields.Fill(map, ui);
    }

    /// <summary>The level card prefab; its button is wired to the card as the prefab holds it.</summary>
    static GameObject LevelCard(Transform templates)
    {
        GameObject card = UI("LevelCard", templates);
        MapSelelct select = card.AddComponent<MapSelelct>();
        select.BG = Img("BG", card.transform);
        select.mapSprite = Img("mapSprite", card.transform);
        // All three stars use the bright and dark sprites set below.
        select.stars = new[] { Img("star0", card.transform), Img("star1", card.transform), Img("star2", card.transform) };
        select.txtBestTime = Txt("txtBestTime", UI("BestTime", card.transform).transform);
        select.brightStar = Spr("brightStar");
        select.darkStar = Spr("darkStar");
        select.unlockedSp = Spr("unlocked");
        select.lockedSp = Spr("locked");
        select.btnClick = Btn("btnClick", card.transform);
        // A persistent listener records the target component and the method name "OnClick" instead
        // of a delegate.
        select.btnClick.onClick.AddPersistentListener(select, "OnClick");
        SceneFields.Fill(select, card.transform);
        return card;
    }

    static void BuildShop(Transform canvas, Transform templates, GameObject stage)
    {
        ShopView shop = Panel<ShopView>("ShopView", canvas, out Transform ui);
        ui.gameObject.SetActive(false);
        shop.CarPos = stage;
        shop.AdsButton = new Texture2D(64, 64) { name = "AdsButton" };
        // Page i of this list goes with GoodParent[i] and with the i-th sprite set, four sprites
        // each: coins, diamonds, nos and gifts.
        string[] pages = { "imgShopCoins", "imgShopDiamond", "imgShopNos", "imgShopGift" };
        shop.GoodParent = new RectTransform[pages.Length];
        for (int i = 0; i < pages.Length; i++)
        {
            Image page = Img(pages[i], ui);
            Set(shop, pages[i], page);
            // Every page gets a child named GoodParent, so a lookup by that name alone, such as
            // GameHost.Active, finds four objects.
            shop.GoodParent[i] = UI("GoodParent", page.transform).GetComponent<RectTransform>();
        }
        shop.coins = Sprs("coins", 4);
        shop.diamonds = Sprs("diamonds", 4);
        shop.noss = Sprs("noss", 4);
        shop.gifts = Sprs("gifts", 4);
        shop.imgCarGift = Img("imgCarGift", ui);
        shop.btnBuy = Btn("btnBuy", shop.imgCarGift.transform);
        shop.btnCancel = Btn("btnCancel", shop.imgCarGift.transform);
        shop.imgCarGift.gameObject.SetActive(false);
        // The item template goes under the inactive templates holder. It is filled on its own
        // transform first, then handed to ShopView before the view itself is filled.
        GoodMono item = UI("Item", templates).AddComponent<GoodMono>();
        item.txtGiftname = Txt("txtGiftname", UI("GiftName", item.transform).transform);
        item.txtdiscount = Txt("txtdiscount", UI("Discount", item.transform).transform);
        item.money = Txt("txtmoney", item.transform);
        SceneFields.Fill(item, item.transform);
        shop.item = item;
        SceneFields.Fill(shop, ui);
    }

    static void BuildSettings(Transform canvas)
    {
        // SetView gets no widgets built by hand; every widget comes from field filling under ui.
        SetView settings = Panel<SetView>("SetView", canvas, out Transform ui);
        ui.gameObject.SetActive(false);
        SceneFields.Fill(settings, ui);
    }

    static void BuildShare(Transform canvas)
    {
        ShareView share = Panel<ShareView>("ShareView", canvas, out Transform ui);
        ui.gameObject.SetActive(false);
        // The same Games group with two buttons as in MenuView.
        Transform games = UI("Games", ui).transform;
        share.btnGame1 = Btn("btnGame1", games);
        share.btnGame2 = Btn("btnGame2", games);
        SceneFields.Fill(share, ui);
    }

    static void BuildBonus(Transform canvas, CarsView cars)
    {
        // The wheel is not built through Panel: it is a plain Bonus object on the canvas, and its
        // UI child starts inactive.
        Bonus bonus = UI("Bonus", canvas).AddComponent<Bonus>();
        bonus.UiGameObject = Off(UI("UI", bonus.transform));
        bonus.yuanpan = UI("yuanpan", bonus.UiGameObject.transform);
        Transform disk = UI("disk", bonus.yuanpan.transform).transform;
        bonus.imgBonus = new Image[8];
        for (int i = 0; i < 8; i++)
        {
            bonus.imgBonus[i] = Img("imgBonus" + i, disk);
            // Eight prizes on a circle of radius 200, each 45 degrees further clockwise. i = 0
            // sits at (0, 200) and i = 2, turned by -90 degrees, at (200, 0); an eighth step would
            // close the full 360.
            bonus.imgBonus[i].transform.localPosition = Quaternion.Euler(0, 0, -45 * i) * new Vector3(0, 200, 0);
            Img("Image", bonus.imgBonus[i].transform).sprite = Spr("prize" + i);
        }
        bonus.check = Img("check", bonus.yuanpan.transform);
        bonus.btnStart = Btn("btnStart", bonus.UiGameObject.transform);
        Txt("Text", bonus.UiGameObject.transform, "Cost       10");
        bonus.btnFreeChance = Btn("btnFreeChance", bonus.UiGameObject.transform);
        bonus.btnFreeChance.gameObject.AddComponent<GiftAni>().enabled = false;
        // The second button belongs to CarsView, which is why BuildCars has to run before this
        // builder.
        bonus.btnActives = new[] { bonus.btnStart, cars.btnBack };
        // ac rises from 0 to 1 by time 0.1, holds 1 until 0.7 and falls back to 0 at 1. ac2 starts
        // and ends at 0.5 and peaks at 1 halfway.
        bonus.ac = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.1f, 1), new Keyframe(0.7f, 1), new Keyframe(1, 0));
        bonus.ac2 = new AnimationCurve(new Keyframe(0, 0.5f), new Keyframe(0.5f, 1), new Keyframe(1, 0.5f));
    }
}
