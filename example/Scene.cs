// The host's scene: what the Unity editor's scene and prefab files would hold, built in code.
using System;
using Dreamteck.Splines;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Host
{
    public static class Scene
    {
        /// <summary>
        /// SetParent with worldPositionStays false keeps the new object's local transform, and the
        /// active flag is set only after parenting.
        /// </summary>
        static GameObject Node(string name, Transform parent = null, bool active = true)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            go.SetActive(active);
            return go;
        }

        static T Add<T>(string name, Transform parent, bool active = true) where T : Component
        {
            // Each component gets its own new child object, so the name given is the path segment
            // that Find and Look see.
            return Node(name, parent, active).AddComponent<T>();
        }

        static Text Label(string name, Transform parent, string text = "")
        {
            Text label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        static Button Btn(string name, Transform parent, UnityAction click = null)
        {
            Button button = Add<Button>(name, parent);
            if (click != null)
            {
                // A Button without a listener is left with no onClick target, so clicking it does
                // nothing until other code adds one.
                button.onClick.AddListener(click);
            }
            return button;
        }

        static Sprite Art(string path)
        {
            // Resources.Load returns null when nothing is at the path, so a missing sprite leaves
            // the field null.
            return Resources.Load<Sprite>(path);
        }

        static AudioClip Clip(string name)
        {
            // The clip has only a name and no audio data.
            AudioClip clip = new AudioClip();
            clip.name = name;
            return clip;
        }

        static GameObject Prefab(string name, string path = null)
        {
            // Each prefab object is passed through Engine.Asset; with a path it is also registered
            // under that path, which the Prefabs summary ties to Resources loads.
            GameObject go = Engine.Asset(new GameObject(name));
            if (path != null)
            {
                Engine.Register(path, go);
            }
            return go;
        }

        static SplineFollower Follower(string name, SplineComputer track, Transform parent = null)
        {
            SplineFollower follower = Add<SplineFollower>(name, parent);
            // The follower is bound to the track here but keeps its own start percent and speed.
            follower.computer = track;
            return follower;
        }

        /// <summary>
        /// Builds the scene inactive, sets every field, then activates it (Unity's order: every Awake, then Start).
        /// </summary>
        public static void Build()
        {
            // The root starts inactive, so every child is inactive in the hierarchy while fields
            // are being set, whatever its own flag says.
            GameObject root = Node("Scene", null, false);
            Transform r = root.transform;

            // cameras
            Camera gameCamera = Add<Camera>("GameCamera", r);
            gameCamera.gameObject.tag = "MainCamera";
            Camera uiCamera = Add<Camera>("UICamera", r);

            // the track, the player and the AI racers
            SplineComputer track = Add<SplineComputer>("Track", r);
            // Five points run down the z axis from 0 to 400, with one bend out to x 20 at z 200.
            track.SetPoints(new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 100), new Vector3(20, 0, 200), new Vector3(0, 0, 300), new Vector3(0, 0, 400) });
            GameObject skinPrefab = Prefab("Skin_Racer");
            CrownShow crownShow = skinPrefab.AddComponent<CrownShow>();
            // The crown is made inactive, so each skin instance carries a hidden crown.
            crownShow.Crown = Node("Crown", skinPrefab.transform, false);
            // The second skin is cloned after CrownShow and the crown are added, so it carries
            // both; only its name differs.
            GameObject skinPrefab2 = UnityEngine.Object.Instantiate(skinPrefab);
            Engine.Asset(skinPrefab2).name = "Skin_Racer2";

            SplineFollower player = Follower("Player", track, r);
            PlayerController playerController = player.gameObject.AddComponent<PlayerController>();
            playerController.follower = player;
            player.character = Node("PlayerRacer", player.transform).transform;
            player.character.gameObject.AddComponent<BoxCollider>();
            player.character.gameObject.AddComponent<Rigidbody>();
            Transform playerSkin = Node("Skin", player.character).transform;
            // The player's skin is an instance parented with local coordinates under the Skin
            // node.
            UnityEngine.Object.Instantiate(skinPrefab).transform.SetParent(playerSkin, false);
            SpeedAddCreat speedAdd = player.gameObject.AddComponent<SpeedAddCreat>();
            speedAdd.AddPrefab = Prefab("SpeedAdd");

            // Slot 0 is the player; AIManager, UIRank rows and the loop below all count on that
            // and on six racers in total.
            SplineFollower[] followers = new SplineFollower[6];
            followers[0] = player;
            for (int i = 1; i < followers.Length; i++)
            {
                followers[i] = Follower("AI" + i, track, r);
                followers[i].character = Node("Racer", followers[i].transform).transform;
                // AI Skin nodes start empty; AIManager.InitializeAIs looks them up by the name
                // "Skin" and puts a skin into each.
                Node("Skin", followers[i].character);
                // AiLogic sits on the character, not the follower, which is where
                // AIManager.ReleaseAIs looks for it.
                followers[i].character.gameObject.AddComponent<AiLogic>().follower = followers[i];
            }
            AIManager aiManager = Add<AIManager>("AIManager", r);
            // Eight names for five AI racers; InitializeAIs draws without repeats, so the list
            // must hold at least five.
            aiManager.npcNames = new[] { "小明", "阿飞", "大黄", "Tom", "Lily", "豆豆", "Max", "小雨" };

            // props
            Creat creat = Add<Creat>("Creat", r);
            GameObject stone = Prefab("Stone");
            // Creat.CreatProps reads the stone's SplineFollower from each instance, so the prefab
            // must carry one.
            stone.AddComponent<SplineFollower>();
            stone.AddComponent<StoneBroken>();
            stone.AddComponent<Animator>();
            stone.AddComponent<BoxCollider>();
            creat.stonePrefab = stone;
            creat.track = track;
            // Creat starts its boost coroutine on this component, which sits on the player's
            // object.
            creat.speedAddCreat = speedAdd;
            Water water = Add<Water>("Water", r);
            water.floatingForce = 10;
            MapManager mapManager = Add<MapManager>("MapManager", r);
            // The maps are active children of the root, so all three are live until other code
            // hides them.
            mapManager.maps = new[] { Node("Map1", r), Node("Map2", r), Node("Map3", r) };

            // the camera rigs
            CameraCtrl cameraCtrl = Add<CameraCtrl>("CameraCtrl", r);
            cameraCtrl.menuTransform = Node("MenuMarker", r).transform;
            cameraCtrl.menuTransform.position = new Vector3(0, 10, -20);
            cameraCtrl.waitTransform = Node("WaitMarker", r).transform;
            cameraCtrl.waitTransform.position = new Vector3(0, 4, -8);
            cameraCtrl.closeUpTransform = Node("CloseUpMarker", r).transform;
            // The close-up marker is at z 395, near the track's last point at z 400, and the swim
            // pool marker at z 420 is past the end.
            cameraCtrl.closeUpTransform.position = new Vector3(5, 2, 395);
            cameraCtrl.swimPoolTransform = Node("SwimPoolMarker", r).transform;
            cameraCtrl.swimPoolTransform.position = new Vector3(0, 6, 420);
            cameraCtrl.cameraFollower = Follower("CameraRunRig", track, r);
            // The camera rig's follower does not advance by itself; it moves only when its percent
            // is set.
            cameraCtrl.cameraFollower.autoFollow = false;
            cameraCtrl.runFollowerTransform = cameraCtrl.cameraFollower.transform;
            // Each rig's child Offset sets where the camera sits behind and above the rig.
            Node("Offset", cameraCtrl.runFollowerTransform).transform.localPosition = new Vector3(0, 5, -10);
            cameraCtrl.flyFollowerTransform = Node("CameraFlyRig", r).transform;
            Node("Offset", cameraCtrl.flyFollowerTransform).transform.localPosition = new Vector3(0, 12, -15);
            cameraCtrl.playerFollower = player;
            cameraCtrl.closeUpFollower = Follower("CloseUpFollower", track, r);
            cameraCtrl.swimPoolFollower = Follower("SwimPoolFollower", track, r);
            cameraCtrl.swimPoolAnchor1 = Node("SwimPoolAnchor1", r).transform;
            // Anchor2 is a child of Anchor1, so it keeps its offset of 3 up and 6 back as Anchor1
            // moves.
            cameraCtrl.swimPoolAnchor2 = Node("SwimPoolAnchor2", cameraCtrl.swimPoolAnchor1).transform;
            cameraCtrl.swimPoolAnchor2.localPosition = new Vector3(0, 3, -6);
            cameraCtrl.playerTrans = player.transform;

            // managers
            Add<ClodeMessageInit>("ClodeMessageInit", r);
            GameData gameData = Add<GameData>("GameData", r);
            Add<BuyCarManager>("BuyCarManager", r);
            GameConfigData config = Add<GameConfigData>("GameConfigData", r);
            // All three shop entries share the one car sprite.
            config.ShopItemInfoData = new ShopItemInfo[3];
            for (int i = 0; i < config.ShopItemInfoData.Length; i++)
            {
                config.ShopItemInfoData[i] = new ShopItemInfo();
                config.ShopItemInfoData[i].ShopItemSprite = Art("Cars/car");
            }

            // the UI
            Transform canvas = Node("Canvas", r).transform;
            Node("Panel", canvas);
            Transform coinTarget = Node("CoinTarget", canvas).transform;
            // The coin and diamond targets sit left and right at the same height.
            coinTarget.position = new Vector3(-300, 600, 0);
            Transform diamondTarget = Node("DiamondTarget", canvas).transform;
            diamondTarget.position = new Vector3(300, 600, 0);
            CurrencyEffect currencyEffect = Add<CurrencyEffect>("CurrencyEffect", canvas);
            currencyEffect.coinIcon = Prefab("CoinIcon");
            currencyEffect.diamondIcon = Prefab("DiamondIcon");
            currencyEffect.coinTarget = coinTarget;
            currencyEffect.diamondTarget = diamondTarget;

            GameController gc = Add<GameController>("GameController", r);
            gc.UiCamera = uiCamera;
            gc.GameCamera = gameCamera;
            gc.aiManager = aiManager;
            gc.playerController = playerController;
            gc.followers = followers;
            // AIManager takes AI skins from GameController, and here the only choices are the two
            // racer skins.
            gc.skins = new[] { skinPrefab, skinPrefab2 };

            CanvasGroup game = Add<CanvasGroup>("GameCanvas", canvas);
            Transform g = game.transform;
            gc.GAME = game;
            // The Timer node is inactive, so TimerText is hidden from Find and Look until it is
            // activated.
            gc.timerText = Label("TimerText", Node("Timer", g, false).transform);
            gc.liveRankingText = Label("RankText", g);
            gc.levelText = Label("LevelText", g);
            gc.killTransform = Node("KillScore", g).transform;
            // The kill score starts as "0".
            gc.KillScoreText = Label("KillScoreText", gc.killTransform, "0");
            gc.progressionSlider = Add<Slider>("ProgressSlider", g);
            UIProgress progress = Add<UIProgress>("UIProgress", g);
            progress.StartPoint = Node("StartPoint", progress.transform);
            // The progress ends are 600 apart on the x axis, from -300 to 300.
            progress.StartPoint.transform.localPosition = new Vector3(-300, 0, 0);
            progress.EndPoint = Node("EndPoint", progress.transform);
            progress.EndPoint.transform.localPosition = new Vector3(300, 0, 0);
            progress.Arrow = Node("Arrow", progress.transform);
            progress.FirstPlayer = Node("FirstPlayer", progress.transform);
            // UIProgress and GameController hold the same slider object.
            progress.SliderProgress = gc.progressionSlider;

            CanvasGroup complete = Add<CanvasGroup>("LevelCompleteCanvas", canvas);
            Transform c = complete.transform;
            gc.LEVELCOMPLETE = complete;
            gc.DiamondRw = Label("DiamondRw", c);
            gc.DiamondRwSingle = Label("DiamondRwSingle", c);
            gc.DiamondRwSingle2 = Label("DiamondRwSingle2", c);
            gc.RewardGet = Node("RewardGet", c).transform;
            // This button and NextLevelButton both call nextLevelButtonFuc with 1; only ADThreeGet
            // calls the ad version.
            gc.SingleRewardBtn = Btn("SingleRewardBtn", c, () => gc.nextLevelButtonFuc(1));
            gc.ADThreeGet = Btn("ADThreeGet", c, gc.nextLevelButtonAd);
            gc.NextLevelButton = Btn("NextLevelButton", c, () => gc.nextLevelButtonFuc(1));
            gc.LevelSlider = Add<Slider>("LevelSlider", c);
            gc.NormalMap = Add<Image>("NormalMap", c);
            gc.NextMap = Add<Image>("NextMap", c);
            gc.NextmapBg = Add<Image>("NextmapBg", c);
            gc.MapShow = new[] { Art("Icons/icon_car"), Art("Icons/icon_coin"), Art("Icons/icon_video") };
            gc.Level1 = Label("Level1", c);
            gc.Level2 = Label("Level2", c);
            gc.Level3 = Label("Level3", c);
            Transform rankList = Node("RankList", c).transform;
            rankList.gameObject.AddComponent<UIRank>();
            // One rank row per racer gives six rows, Row1 to Row6.
            for (int i = 0; i < followers.Length; i++)
            {
                UIRankItem row = Add<UIRankItem>("Row" + (i + 1), rankList);
                row.TextSort = Label("Sort", row.transform);
                row.TextName = Label("Name", row.transform);
                row.gameObject.AddComponent<Outline>();
                row.gameObject.AddComponent<Animator>();
            }

            CanvasGroup over = Add<CanvasGroup>("GameOverCanvas", canvas);
            gc.GAMEOVER = over;
            // The game-over panel's only text is CompleteText, which starts empty.
            over.gameObject.AddComponent<UIGameOver>().CompleteText = Label("CompleteText", over.transform);

            CanvasGroup revive = Add<CanvasGroup>("ReviveCanvas", canvas);
            gc.GAMEREVIVE = revive;
            UIGameRevive gameRevive = revive.gameObject.AddComponent<UIGameRevive>();
            gameRevive.countImage = Add<Image>("CountImage", revive.transform);
            gameRevive.countText = Label("CountText", revive.transform);
            // The revive button calls UIGameRevive, while GameController keeps a reference to the
            // same button.
            gc.BtnReviveWatchAd = Btn("ReviveBtn", revive.transform, gameRevive.ReviveBtnClick);
            gameRevive.reviveBtn = gc.BtnReviveWatchAd.transform;
            // The skip hint starts hidden; the skip button has no stored field and is reached by
            // name.
            gameRevive.jumpBtn = Node("JumpTip", revive.transform, false);
            Btn("SkipBtn", revive.transform, gameRevive.JumpBtnClick);
            // All four canvas groups are kept in one array in the order game, complete, over,
            // revive.
            gc.canvases = new[] { game, complete, over, revive };

            // the car slots
            SlotManager slotManager = Add<SlotManager>("Scripts", r);
            slotManager.canvaRecttrans = canvas.GetComponent<RectTransform>();
            slotManager.UICamera = uiCamera;
            // The pick item is made under the canvas with no coin text and is then hidden until a
            // drag shows it.
            slotManager.pickItem = Item("PickItem", canvas, false);
            slotManager.pickItem.isPickItemUI = true;
            slotManager.pickItem.gameObject.SetActive(false);
            SlotPanel slotPanel = Add<SlotPanel>("SlotPanel", canvas);
            // Four slots 100 apart, at x -150, -50, 50 and 150, all at y -400.
            for (int i = 0; i < 4; i++)
            {
                Slot slot = Add<Slot>("Slot" + (i + 1), slotPanel.transform);
                slot.transform.localPosition = new Vector3(-150 + 100 * i, -400, 0);
                slotPanel.slots.Add(slot);
            }
            // Only the first slot starts with a car.
            slotPanel.slots[0].itemUI = Item("Car", slotPanel.slots[0].transform, true);
            slotPanel.slots[0].itemUI.isFirstItem = true;
            slotPanel.trashObj = Node("Trash", slotPanel.transform);
            GameObject preview = Node("Preview", canvas);
            preview.AddComponent<PreviewSolt>();
            CarGameController carGame = Add<CarGameController>("CarGameController", r);
            // The preview image shares the Preview node with PreviewSolt.
            carGame.previewImg = preview.AddComponent<Image>();

            // the guide
            GuideCompos guide = Add<GuideCompos>("GuideCompos", canvas);
            // The hand, quick-buy and start hint start hidden, while the guide panel starts shown.
            guide.composHand = Node("Hand", guide.transform, false).transform;
            guide.quickBuy = Node("QuickBuy", guide.transform, false);
            guide.Panel = Node("GuidePanel", guide.transform);
            guide.Panel.AddComponent<GuidePanel1>();
            guide.StartGameAni = Node("StartHint", guide.transform, false);
            // The start hint's text is under an inactive node, so Look lists it only once
            // StartHint is shown.
            Label("StartHintText", guide.StartGameAni.transform, "点击开始游戏");

            SampleTargetsController sample = Add<SampleTargetsController>("SampleTargets", canvas);
            sample.leftAnim = Add<Animator>("LeftTarget", sample.transform);
            sample.rightAnim = Add<Animator>("RightTarget", sample.transform);
            sample.framerate = Label("FPS", sample.transform);
            // Both test buttons play the same trigger name, "Hit", one on each animator.
            Btn("PlayLeftBtn", sample.transform, () => sample.PlayLeftAnimation("Hit"));
            Btn("PlayRightBtn", sample.transform, () => sample.PlayRightAnimation("Hit"));

            // The prefabs are built before activation but are not under the root, so activating
            // the root does not touch them.
            Prefabs(gc);
            // Activating the root brings the scene into the hierarchy only once every field above
            // is set, which is the order the Build summary relies on.
            root.SetActive(true);
        }

        static ItemUI Item(string name, Transform parent, bool withCoinText)
        {
            ItemUI item = Add<ItemUI>(name, parent);
            item.Img = item.gameObject.AddComponent<Image>();
            item.recttrans = item.GetComponent<RectTransform>();
            // Each item gets a level label, whether or not it carries coin text.
            item.levelTxt = Label("LevelTxt", item.transform);
            if (withCoinText)
            {
                item.outputcoin_text = Label("OutputCoin", item.transform);
                // The coin text starts disabled, so Look skips it until the game enables it.
                item.outputcoin_text.enabled = false;
            }
            return item;
        }

        /// <summary>
        /// The prefabs that the code loads from Resources: the sound manager and the panels.
        /// </summary>
        static void Prefabs(GameController gc)
        {
            // The sound manager is registered under its bare name, not under a UI/ path.
            SoundManger sound = Prefab("SoundManger", "SoundManger").AddComponent<SoundManger>();
            sound.bgAudioSource = Add<AudioSource>("BG", sound.transform);
            sound.soundAudioSource = Add<AudioSource>("Sound", sound.transform);
            sound.weatherAudioSource = Add<AudioSource>("Weather", sound.transform);
            sound.bg1 = Clip("bg1");
            sound.bg2 = Clip("bg2");
            sound.button = Clip("button");
            sound.start = Clip("start");
            sound.finish = Clip("finish");
            sound.fail = Clip("fail");
            sound.victory = Clip("victory");
            sound.Kill = Clip("Kill");
            // The UI clips are the only array here; every other clip has its own field.
            sound.uiClips = new[] { Clip("umenucl01"), Clip("GetAward") };

            MainPanel main = Prefab("MainPanel", "UI/MainPanel").AddComponent<MainPanel>();
            // The main panel's CanvasGroup is on the panel itself, so Blocked and Hidden check it
            // for every child.
            main.canvasGroup = main.gameObject.AddComponent<CanvasGroup>();
            main.levelTxt = Label("LevelTxt", main.transform);
            main.diamondTxt = Label("DiamondTxt", main.transform);
            main.coinTxt = Label("CoinTxt", main.transform);
            main.outputTxt = Label("OutputTxt", main.transform);
            main.startBtn = Btn("StartBtn", main.transform);
            main.taskBtn = Btn("TaskBtn", main.transform);
            // The task tip sits under the task button and starts hidden.
            main.taskTipObj = Node("TaskTip", main.taskBtn.transform, false);
            main.timePropBtn = Btn("TimePropBtn", main.transform);
            main.shopBtn = Btn("ShopBtn", main.transform);

            // The game panel has only the plain BasePanel behaviour and no children.
            Prefab("GamePanel", "UI/GamePanel").AddComponent<BasePanel>();

            ResultPanel result = Prefab("ResultPanel", "UI/ResultPanel").AddComponent<ResultPanel>();
            // The result panel starts inactive, so its fail text and back button are out of reach
            // until it is entered.
            result.gameObject.SetActive(false);
            Label("FailText", result.transform, "挑战失败");
            result.backBtn = Btn("FailBackBtn", result.transform);

            TryCarPanel tryCar = Prefab("TryCarPanel", "UI/TryCarPanel").AddComponent<TryCarPanel>();
            // The try-car background starts inactive, and the whole window is nested under it.
            tryCar.panelBg = Add<Image>("TryCarBg", tryCar.transform, false);
            tryCar.panel = Node("TryCarWindow", tryCar.panelBg.transform).transform;
            tryCar.Img = Add<Image>("TryCarImg", tryCar.panel);
            tryCar.FreeBtn = Btn("TryFreeBtn", tryCar.panel, tryCar.FreeBtnClick);
            tryCar.ChangeBtn = Btn("TryChangeBtn", tryCar.panel, tryCar.ChangeTryCar);
            Btn("TryCloseBtn", tryCar.panel, tryCar.Close);

            TimePropPanel timeProp = Prefab("TimePropPanel", "UI/TimePropPanel").AddComponent<TimePropPanel>();
            // The time-prop panel starts inactive; its close button has no listener here.
            timeProp.gameObject.SetActive(false);
            timeProp.panel = Node("TimePropWindow", timeProp.transform).transform;
            timeProp.closeBtn = Btn("TimePropCloseBtn", timeProp.panel);
            timeProp.rewardCoinTxt1 = Label("Reward4Hour", timeProp.panel);
            timeProp.rewardCoinTxt2 = Label("Reward1Day", timeProp.panel);
            timeProp.rewardCoinTxt3 = Label("Reward2Day", timeProp.panel);
            Btn("BuyBtn1", timeProp.panel, timeProp.BuyBtn1Click);
            Btn("BuyBtn2", timeProp.panel, timeProp.BuyBtn2Click);
            Btn("BuyBtn3", timeProp.panel, timeProp.BuyBtn3Click);

            TaskPanel task = Prefab("TaskPanel", "UI/TaskPanel").AddComponent<TaskPanel>();
            task.taskRecttransImg = task.gameObject.AddComponent<Image>();
            task.panel = Node("TaskWindow", task.transform).transform;
            // The mission icons are the same three sprites as MapShow, in a different order.
            task.missionIcons = new[] { Art("Icons/icon_coin"), Art("Icons/icon_video"), Art("Icons/icon_car") };
            task.missionRect = Add<ScrollRect>("TaskList", task.panel);
            task.taskContent = Node("TaskContent", task.missionRect.transform).transform;
            task.achieveRect = Add<ScrollRect>("AchieveList", task.panel);
            task.achieveContent = Node("AchieveContent", task.achieveRect.transform).transform;
            // Both list templates are separate prefabs built by Mission and are not registered
            // under a path.
            task.missionItem = Mission("MissionItem");
            task.achieveItem = Mission("AchieveItem");
            task.closeBtn = Btn("TaskCloseBtn", task.panel);
            task.missionTipImg = Add<Image>("TaskTip", task.panel);
            task.achieveTipImg = Add<Image>("AchieveTip", task.panel);
            Toggle achieveToggle = Add<Toggle>("AchieveToggle", task.panel);
            // The listener ignores the new bool and passes the toggle itself, so a click on
            // AchieveToggle reaches AchieveToggleClick.
            achieveToggle.onValueChanged.AddListener(on => task.AchieveToggleClick(achieveToggle));

            BasePanel shopPanel = Prefab("ShopPanel", "UI/ShopPanel").AddComponent<BasePanel>();
            shopPanel.gameObject.SetActive(false);
            Shop shop = shopPanel.gameObject.AddComponent<Shop>();
            shop.Content = Node("Content", shopPanel.transform);
            // The close button calls BasePanel.OnExit, which deactivates the shop panel again.
            Btn("ShopCloseBtn", shopPanel.transform, shopPanel.OnExit);
            // The shop item template is not registered under a path and is used only through
            // Shop.ShopItemPrefab.
            ShopItemUpdataState shopItem = Prefab("ShopItem").AddComponent<ShopItemUpdataState>();
            shopItem.ImgShow = shopItem.gameObject.AddComponent<Image>();
            shopItem.BtnSelected = Btn("BtnSelected", shopItem.transform);
            shopItem.BtnOwned = Btn("BtnOwned", shopItem.transform);
            shopItem.BtnLocked = Btn("BtnLocked", shopItem.transform);
            shop.ShopItemPrefab = shopItem.gameObject;
        }

        static MissionItem Mission(string name)
        {
            // Each call builds a new prefab with its own icon, labels, progress image and get
            // button.
            MissionItem item = Prefab(name).AddComponent<MissionItem>();
            item.missionImg = Add<Image>("Icon", item.transform);
            item.rewardTxt = Label("Reward", item.transform);
            item.missionContentTxt = Label("Content", item.transform);
            item.sliderImg = Add<Image>("Progress", item.transform);
            item.grogressTxt = Label("ProgressText", item.transform);
            item.GetBtnObj = Btn("GetBtn", item.transform);
            return item;
        }
    }
}
