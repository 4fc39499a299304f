// The "Menu" and "Garage" scenes, the "carModel/Car<N>" prefabs (CarInfo) and the in-game quick-buy
// strip, with the buttons wired as the code implies.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// Car N is "car/CarN" to drive and "carModel/CarN" to show; CamGarage's allCars[N-1] and
	// QuickBuyCanvas's allCars[N-1] (HideLockedCar.myCarID N-1, setCarN) are the same car.
	// Lock rules: 1 free, 2 and 6 stars (or purchase), 3 XP, 4 a finished challenge, 5 a day's wait;
	// 3 and 4 have a star price too, which is what QuickBuyCanvas.isCarUnlocked reads for them.
	static readonly string[] carNames = { "Pickup", "Buggy", "Monster", "Tow Truck", "Jeep", "Trophy Truck" };
	/// <summary>
	/// Indexed by car number minus one: Car3 needs 20 stars, while cars 1 and 5 need none.
	/// </summary>
	static readonly int[] carStars = { 0, 15, 20, 25, 0, 30 };

	static void RegisterCarModels()
	{
		for (int i = 1; i <= CarCount; i++)
		{
			// The id is copied so that each registered factory builds its own car number; every
			// call of a factory builds a fresh model.
			int id = i;
			Engine.Resources["carModel/Car" + id] = () => CarModel(id);
		}
	}

	public static GameObject CarModel(int id)
	{
		var car = Obj("Car" + id);
		Add<MeshRenderer>(car);
		Add<CarInfo>(car, c =>
		{
			c.ID = "car" + id; c.Name = carNames[id - 1];
			// The stats are linear in the id: car 1 gets 40, 37 and 72, car 6 gets 90, 97 and 32,
			// so handling falls as acceleration and speed rise.
			c.Acc100 = 30 + 10 * id; c.Speed100 = 25 + 12 * id; c.Hand100 = 80 - 8 * id;
			c.MainTexture = new Material((Shader)null) { name = "Body" + id };
			// Only car 4 cannot be recoloured.
			c.canColor = id != 4;
			// Car 1 has a fixed dark red; the others follow the formula, so car 3 gets (0.6, 0.5,
			// 0.55).
			c.defaultColor = id == 1 ? new Color(0.4862745f, 0f, 0f) : new Color(0.2f * id, 0.5f, 1f - 0.15f * id);
			c.StarToUnlock = carStars[id - 1];
			// Each of these rules applies to one car only: 5000 XP for car 3, level 10 for car 4
			// and the timed unlock for car 5.
			c.expToUnlock = id == 3 ? 5000 : 0;
			c.unlockedByLevel = id == 4 ? 10 : 0;
			c.TimeToUnlock = id == 5;
			c.Price = 0.99f;
		});
		return car;
	}

	public static void Menu()
	{
		// initCAR is false in Menu and Garage and true only in FreeFlight.
		Add<StartUp>(Obj("Game"), s => s.initCAR = false);
		Add<Camera>(Obj("Main Camera", null, 0f, 1.5f, -6f));
		Obj("CarMenuPosition");
		Add<CarMenu>(Obj("CarMenu"));

		var canvas = Obj("MenuCanvas");
		Add<AudioSource>(canvas);
		var m = Add<Menu46>(canvas);
		m.background = Picture("Background", canvas);
		m.IASi6 = Obj("IASi6", canvas);
		Add<GUITexture>(m.IASi6);

		m.uiMenu = Obj("UIMenu", canvas);
		m.StarNbLabel = Label("StarNbLabel", m.uiMenu);
		ButtonObj("PlayButton", m.uiMenu, m.onClickLoading);
		// GarageFlasher is a child of the garage button, since ButtonObj returns the button's
		// object.
		var flash = Obj("GarageFlasher", ButtonObj("GarageButton", m.uiMenu, m.onClickGarage));
		var image = Add<Image>(flash);
		Add<ButtonFlasher>(flash, f => { f.allGraphics.Add(image); f.transparencyForTimeCurve = Wave(); f.wiggleForTimeCurve = Wave(); });
		ButtonObj("OptionButton", m.uiMenu, m.onClickOption);
		ButtonObj("AboutButton", m.uiMenu, m.onClickAbout);
		ButtonObj("IntroButton", m.uiMenu, m.onClickIntro);
		ButtonObj("MoreGamesButton", m.uiMenu, m.onClickPub);
		ButtonObj("FacebookButton", m.uiMenu, m.onClickFB);

		m.uiOption = Obj("UIOption", canvas);
		m.optSound = Add<Toggle>(Obj("SoundToggle", m.uiOption));
		// As with the sound toggle, the toggle's new value is ignored and the handler gets no
		// argument.
		m.optSound.onValueChanged.AddListener(v => m.onClickOptionSound());
		m.optLefthand = Add<Toggle>(Obj("LefthandToggle", m.uiOption));
		m.optLefthand.onValueChanged.AddListener(v => m.onClickOptionLefthand());
		ButtonObj("OptionBackButton", m.uiOption, m.onClickBack);

		m.uiAbout = Obj("UIAbout", canvas);
		Add<CreditText>(Obj("Credits", m.uiAbout));
		ButtonObj("AboutBackButton", m.uiAbout, m.onClickBack);

		m.uiPub = Obj("UIPub", canvas);
		m.uiPubIas = Obj("UIPubIas", m.uiPub);
		ButtonObj("PubBackButton", m.uiPubIas, m.onClickBack);
		m.uiPubQuit = Obj("UIPubQuit", m.uiPub);
		m.uiPubQuitYN = Obj("UIPubQuitYN", m.uiPubQuit);
		m.uiPubQuitYNR = Obj("UIPubQuitYNR", m.uiPubQuit);
		// Both quit panels get Yes and No buttons; only UIPubQuitYNR also gets Rate.
		foreach (var quit in new[] { m.uiPubQuitYN, m.uiPubQuitYNR })
		{
			ButtonObj("QuitYesButton", quit, m.onClickQuitYes);
			ButtonObj("QuitNoButton", quit, m.onClickQuitNo);
		}
		ButtonObj("RateButton", m.uiPubQuitYNR, m.onClickQuitRate);

		m.uiLoading = Obj("UILoading", canvas);
		m.Loading = Label("LoadingText", m.uiLoading);
		m.KMtext = Label("KMtext", m.uiLoading); m.Speedtext = Label("Speedtext", m.uiLoading); m.Startext = Label("Startext", m.uiLoading);
		// GoButton starts play through onClickPlay, and the back button below cancels through
		// onClickPlayAbort.
		m.BtGo = ButtonObj("GoButton", m.uiLoading, m.onClickPlay);
		m.BtLoading = Obj("BtLoading", m.uiLoading);
		ButtonObj("LoadingBackButton", m.uiLoading, m.onClickPlayAbort);
		m.uiAds = Obj("UIAds", canvas);
	}

	public static void Garage()
	{
		Add<StartUp>(Obj("Game"), s => s.initCAR = false);
		var toast = Obj("Toast");
		Add<Toast>(toast);
		Label("ToastText", toast);

		var cam = Obj("Main Camera");
		Add<Camera>(cam);
		Add<AudioSource>(cam);
		var g = Add<CamGarage>(cam);
		g.myIap = Add<Iap>(cam);
		var canvas = Obj("GarageCanvas");
		var cars = Obj("Cars");
		g.allCars = new System.Collections.Generic.List<GameObject>();
		g.allPoints = new System.Collections.Generic.List<Image>();
		// The models are built directly rather than through Resources; allCars and allPoints are
		// filled together, so index i - 1 of each belongs to car i.
		for (int i = 1; i <= CarCount; i++)
		{
			var car = CarModel(i);
			// Passing false keeps the model's local position when it moves under Cars.
			car.transform.SetParent(cars.transform, false);
			g.allCars.Add(car);
			g.allPoints.Add(Picture("Point" + i, canvas));
		}

		g.guiColorPick = Add<GUITexture>(Obj("ColorPick"));
		g.guiColorPickLock = Add<GUITexture>(Obj("ColorPickLock"));
		g.txtColorPick = new Texture2D(281, 281) { name = "colorpick" };
		// x and y run from 0 to 280 inclusive to fill the 281 x 281 texture; pixel (140, 280) gets
		// the colour (0.5, 1, 0.5).
		for (int x = 0; x <= 280; x++) for (int y = 0; y <= 280; y++) g.txtColorPick.SetPixel(x, y, new Color(x / 280f, y / 280f, 0.5f));
		g.gameobjectLockColor = Obj("LockColor", canvas);

		g.progressAcc = Add<ProgressBar.ProgressBarBehaviour>(Obj("ProgressAcc", canvas));
		g.progressSpeed = Add<ProgressBar.ProgressBarBehaviour>(Obj("ProgressSpeed", canvas));
		g.progressHand = Add<ProgressBar.ProgressBarBehaviour>(Obj("ProgressHand", canvas));
		g.carName = Label("CarName", canvas);
		g.txtStars = Label("Stars", canvas);
		g.txtXP = Label("XP", canvas);

		g.gameobjectLock = Obj("LockPanel", canvas);
		g.txtStarU = Label("StarUnlock", g.gameobjectLock);
		g.txtBuyPrice = Label("BuyPrice", g.gameobjectLock);
		ButtonObj("BuyStarsButton", g.gameobjectLock, g.clickStarCar);
		g.gameobjectLockTime = Obj("LockTimePanel", canvas);
		g.txtTimeUnlock = Label("TimeUnlock", g.gameobjectLockTime);
		g.gameObjectMinXP = Obj("MinXPPanel", canvas);
		g.txtXPToUnlock = Label("XPToUnlock", g.gameObjectMinXP);
		// Each of the three lock panels gets its own BuyButton, all calling clickBuyCar.
		foreach (var panel in new[] { g.gameobjectLock, g.gameobjectLockTime, g.gameObjectMinXP }) ButtonObj("BuyButton", panel, g.clickBuyCar);
		g.gameobjectLockDate = Obj("LockDatePanel", canvas);
		ButtonObj("UpdateButton", g.gameobjectLockDate, g.clickUpdateGame);
		g.gameObjectSoon = Obj("SoonPanel", canvas);

		g.popupObject = Obj("InfoPopup", canvas);
		g.infoText = Label("InfoText", g.popupObject);
		g.infoText.text = "This car is locked";
		ButtonObj("CloseInfoButton", g.popupObject, g.hideInfoText);
		g.buttonObject = ButtonObj("InfoButton", canvas, g.showInfoText);

		ButtonObj("PreviousButton", canvas, g.PreviousCar);
		ButtonObj("NextButton", canvas, g.NextCar);
		// BackButton calls clickBack_Real through a lambda, while OkButton calls clickBack.
		ButtonObj("BackButton", canvas, () => g.clickBack_Real());
		ButtonObj("OkButton", canvas, g.clickBack);
		ButtonObj("PlayButton", canvas, g.clickPlay);
	}

	// FreeFlight's quick-buy strip: a button for each car still locked opens the garage on it.
	static void QuickBuy()
	{
		var canvas = Obj("QuickBuyCanvas");
		var q = Add<QuickBuyCanvas>(canvas);
		q.drawableParent = Obj("QuickBuy", canvas);
		q.buttonObject = ButtonObj("QuickBuyButton", q.drawableParent, q.autobotsRollOut);
		// The strip is 695 x 120 and starts inactive.
		q.stripObject = Add<RectTransform>(Inactive(Obj("QuickBuyStrip", q.drawableParent)), r => r.sizeDelta = new Vector2(695f, 120f));
		q.doRollout = true;
		q.allCars = new System.Collections.Generic.List<CarInfo>();
		// Position i calls setCar(i + 1), so this array must hold CarCount entries; a larger
		// CarCount would index past its end.
		Action[] set = { q.setCar1, q.setCar2, q.setCar3, q.setCar4, q.setCar5, q.setCar6 };
		for (int i = 0; i < CarCount; i++)
		{
			// The model is loaded through the carModel entry that RegisterCarModels adds, so
			// Register must have run first.
			q.allCars.Add(((GameObject)Resources.Load("carModel/Car" + (i + 1))).GetComponent<CarInfo>());
			int index = i;
			// myCarID is zero-based: the button for Car1 gets 0.
			Add<HideLockedCar>(ButtonObj("QuickBuyCar" + (i + 1), q.stripObject.gameObject, set[i]), h => h.myCarID = index);
		}
		ButtonObj("QuickBuyClose", q.stripObject.gameObject, q.autobotsRollIn);
	}
}
