/*
 * Runs a tower-defence game as a MonoGame Game in which Update and Draw both switch on the static
 * CurrentGameState, so each screen is one case in each method: the menus, the two levels, and the
 * pause, win and lose panels. LoadContent fills the AssetManager.Instance dictionaries under
 * string keys that the later cases look up, and it builds every Button once. Each frame, Update
 * saves the last mouse state into previous before reading a new one. It then acts on button flags
 * set during the prior frame, and only afterwards lets buttons, towers, enemies and the Player
 * advance. The Towers, Wave, Bullets and PathSpecial lists are shared: Update changes them, Draw
 * renders them, and Reset empties them on the way back to the menu.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace DeskWars
{
    /// <summary>
    /// Keeps the run state in instance members and the active screen in public static fields, so
    /// the screen can be switched by assigning CurrentGameState from any code that can reach the
    /// class.
    /// </summary>
    public class Game1 : Game
    {
        /// <summary>
        /// Sets the 1390 by 768 back buffer in the constructor, and its GraphicsDevice is handed to
        /// every Button built in LoadContent.
        /// </summary>
        private readonly GraphicsDeviceManager graphics;
        /// <summary>
        /// Created in LoadContent and used by Draw and DrawLine for a single Begin/End pass per
        /// frame.
        /// </summary>
        private SpriteBatch spriteBatch;
        private Rectangle mainFrame;

        /// <summary>
        /// Health and Money are overwritten when a level is chosen. Reset sets Wave to 0 but leaves
        /// the other values alone.
        /// </summary>
        public Player Player { get; set; } = new Player();
        /// <summary>
        /// Enemies of the current run. The list starts empty with capacity 0, is passed to each
        /// Tower.Update, each enemy's Update loop and Player.Update, and is cleared by Reset.
        /// </summary>
        public List<Enemy> Wave { get; set; } = new List<Enemy>(0);
        /// <summary>
        /// Towers are appended only by the placement branches in Update, updated and drawn every
        /// frame on a level, and removed only by Reset.
        /// </summary>
        public List<Tower> Towers { get; set; } = new List<Tower>();
        /// <summary>
        /// A single bullet list is shared by every tower and the player. Draw skips entries whose
        /// isVisible is false.
        /// </summary>
        public List<Bullet> Bullets { get; set; } = new List<Bullet>();
        /// <summary>
        /// Waypoints for the special level, passed to each enemy's Update there. The first point is
        /// the left start and the last two form the right-hand end. Bought points are inserted
        /// before the end pair, and Reset rebuilds these three points.
        /// </summary>
        public List<Vector2> PathSpecial { get; set; } = new List<Vector2>()
        {
            new Vector2(10, 415),
            new Vector2(1240, 415),
            new Vector2(1360, 415)
        };

        public enum GameState
        {
            MainMenu,
            SelectLevel,
            LevelEasy,
            LevelSpecial,
            Credits,
            Pause,
            Play,
            Win,
            Lose
        }

        /// <summary>
        /// Holds the armed tower type. Arming a type clears the other flags, and the placing branch
        /// clears its own flag, so on the easy level at most one flag is set at a time. Reset
        /// clears all three.
        /// </summary>
        private bool setMachineGun = false;
        private bool setRocketLauncher = false;
        private bool setPAK = false;

        /// <summary>
        /// X coordinate for the next bought waypoint on the special level. It starts at 100 and
        /// grows by 150 per purchase, and buying stops once it reaches 1280. That allows 8
        /// waypoints, at x 100, 250, 400, 550, 700, 850, 1000 and 1150; after the last, count is
        /// 1300.
        /// </summary>
        float count = 100;

        /// <summary>
        /// Level that Resume returns to. It is assigned only when a level switches to Pause.
        /// </summary>
        public static GameState PreviousGameState;

        /// <summary>
        /// As a static enum field it defaults to MainMenu, the value 0, so the game opens on the
        /// main menu without an explicit assignment.
        /// </summary>
        public static GameState CurrentGameState;

        /// <summary>
        /// Mouse readings of this frame and the previous one. A press counts as new only when
        /// current is Pressed and previous is Released, which turns a held button into one event.
        /// </summary>
        public MouseState current, previous;

        #region Controls
        private Button btnPlay, btnCredits, btnExit, btnBack;
        private Button btnLevelEasy, btnLevelSpecial, btnBackLevelSelect;
        private Button btnMachineGun, btnRocketLauncher, btnPAK, btnPathSpecial;
        private Button btnPause, btnHome;
        private Button btnResume, btnExitPause;
        private Button btnExitWin;
        private Button btnExitLose;
        #endregion Controls


        public Game1()
        {
            graphics = new GraphicsDeviceManager(this)
            {
                PreferredBackBufferWidth = 1390,
                PreferredBackBufferHeight = 768
            };
            graphics.ApplyChanges();
            Content.RootDirectory = "Content";
            // The created object is not stored. Every later access goes through
            // AssetManager.Instance, which LoadContent needs before its first Add.
            new AssetManager();
        }

        /// <summary>
        /// Dictionary Add throws on a repeated key, so this must run only once. A key that is
        /// missing here fails later with KeyNotFoundException at its first lookup. Keys such as
        /// "win" and "lose" appear in both soundEffects and textures, which are separate
        /// dictionaries.
        /// </summary>
        protected override void LoadContent()
        {
            mainFrame = new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
            spriteBatch = new SpriteBatch(GraphicsDevice);

            AssetManager.Instance.spriteFonts.Add("inGameFont30", Content.Load<SpriteFont>("fontInGame30"));
            AssetManager.Instance.spriteFonts.Add("inGameFont20", Content.Load<SpriteFont>("fontInGame20"));

            AssetManager.Instance.songs.Add("mainMenuSong", Content.Load<Song>("main_menu_sound"));
            
            AssetManager.Instance.soundEffects.Add("buttonClick", Content.Load<SoundEffect>("button_click"));
            AssetManager.Instance.soundEffects.Add("deathHuman", Content.Load<SoundEffect>("death_human"));
            AssetManager.Instance.soundEffects.Add("deathTank", Content.Load<SoundEffect>("death_tank"));
            AssetManager.Instance.soundEffects.Add("deathJet", Content.Load<SoundEffect>("death_jet"));

            AssetManager.Instance.soundEffects.Add("machineGunShoot", Content.Load<SoundEffect>("Machine_Gun_Shoot"));
            AssetManager.Instance.soundEffects.Add("rocketLauncherShoot", Content.Load<SoundEffect>("Rocket_Launcher_Shoot"));
            AssetManager.Instance.soundEffects.Add("PAKShoot", Content.Load<SoundEffect>("PAK_Shoot"));

            // The menu song starts at load and, with IsRepeating set, loops until a level state
            // stops it.
            MediaPlayer.Play(AssetManager.Instance.songs["mainMenuSong"]);
            MediaPlayer.IsRepeating = true;

            #region Images
            AssetManager.Instance.textures.Add("cursor", Content.Load<Texture2D>("Cursor"));
            // The hotspot (1, 1) puts the click point one pixel in from the cursor texture's top
            // left corner.
            Mouse.SetCursor(MouseCursor.FromTexture2D(AssetManager.Instance.textures["cursor"], 1, 1));


            AssetManager.Instance.soundEffects.Add("setTower", Content.Load<SoundEffect>("set_tower"));
            AssetManager.Instance.soundEffects.Add("win", Content.Load<SoundEffect>("win"));
            AssetManager.Instance.soundEffects.Add("lose", Content.Load<SoundEffect>("lose"));

            AssetManager.Instance.textures.Add("human", Content.Load<Texture2D>("Human"));
            AssetManager.Instance.textures.Add("tank", Content.Load<Texture2D>("Tank"));
            AssetManager.Instance.textures.Add("jet", Content.Load<Texture2D>("Jet"));

            AssetManager.Instance.textures.Add("machineGun", Content.Load<Texture2D>("Machine_Gun"));
            AssetManager.Instance.textures.Add("machineGunProjectile", Content.Load<Texture2D>("Machine_Gun_Projectile"));

            AssetManager.Instance.textures.Add("rocketLauncher", Content.Load<Texture2D>("Rocket_Launcher"));
            AssetManager.Instance.textures.Add("rocketLauncherProjectile", Content.Load<Texture2D>("Rocket_Launcher_Projectile"));

            AssetManager.Instance.textures.Add("PAK", Content.Load<Texture2D>("PAK"));
            AssetManager.Instance.textures.Add("PAKProjectile", Content.Load<Texture2D>("PAK_Projectile"));


            AssetManager.Instance.textures.Add("mainMenu", Content.Load<Texture2D>("MainMenu_Background"));
            AssetManager.Instance.textures.Add("levelSelect", Content.Load<Texture2D>("LevelSelect_Background"));
            AssetManager.Instance.textures.Add("levelEasyPlay", Content.Load<Texture2D>("Level_Easy_Play"));
            AssetManager.Instance.textures.Add("levelSpecialPlay", Content.Load<Texture2D>("Level_Special_Play"));
            AssetManager.Instance.textures.Add("credits", Content.Load<Texture2D>("Credits_Background"));
            AssetManager.Instance.textures.Add("pause", Content.Load<Texture2D>("Pause_Background"));
            AssetManager.Instance.textures.Add("win", Content.Load<Texture2D>("Win_Background"));
            AssetManager.Instance.textures.Add("lose", Content.Load<Texture2D>("Lose_Background"));

            AssetManager.Instance.textures.Add("line", Content.Load<Texture2D>("Line"));

            AssetManager.Instance.textures.Add("heartGrid", Content.Load<Texture2D>("Heart_Grid"));
            AssetManager.Instance.textures.Add("dollarGrid", Content.Load<Texture2D>("Dollar_Grid"));

            AssetManager.Instance.textures.Add("playButton", Content.Load<Texture2D>("Play_Button"));
            AssetManager.Instance.textures.Add("creditsButton", Content.Load<Texture2D>("Credits_Button"));
            AssetManager.Instance.textures.Add("exitButton", Content.Load<Texture2D>("Exit_Button"));

            btnPlay = new Button(AssetManager.Instance.textures["playButton"], graphics.GraphicsDevice, "");
            // With the 1390 pixel viewport, x is 695 - 80 = 615. The three menu buttons are
            // stacked 70 pixels apart, at y 354, 424 and 494.
            btnPlay.SetPosition(new Vector2((GraphicsDevice.Viewport.Width / 2) - 80, 354));

            btnCredits = new Button(AssetManager.Instance.textures["creditsButton"], graphics.GraphicsDevice, "");
            btnCredits.SetPosition(new Vector2((GraphicsDevice.Viewport.Width / 2) - 80, 424));

            btnExit = new Button(AssetManager.Instance.textures["exitButton"], graphics.GraphicsDevice, "");
            btnExit.SetPosition(new Vector2((GraphicsDevice.Viewport.Width / 2) - 80, 494));


            AssetManager.Instance.textures.Add("backButton", Content.Load<Texture2D>("Back_Button"));

            btnBack = new Button(AssetManager.Instance.textures["backButton"], graphics.GraphicsDevice, "");
            // btnBack and btnBackLevelSelect share this spot but are updated and drawn in
            // different states, Credits and SelectLevel.
            btnBack.SetPosition(new Vector2(10, 700));


            AssetManager.Instance.textures.Add("levelEasy", Content.Load<Texture2D>("Level_Easy"));
            AssetManager.Instance.textures.Add("levelSpecial", Content.Load<Texture2D>("Level_Special"));
            AssetManager.Instance.textures.Add("buttonBackLevelSelect", Content.Load<Texture2D>("Back_Button_LevelSelect"));

            btnLevelEasy = new Button(AssetManager.Instance.textures["levelEasy"], graphics.GraphicsDevice, "select");
            btnLevelEasy.SetPosition(new Vector2(60, 204));

            btnLevelSpecial = new Button(AssetManager.Instance.textures["levelSpecial"], graphics.GraphicsDevice, "select");
            btnLevelSpecial.SetPosition(new Vector2(720, 204));

            btnBackLevelSelect = new Button(AssetManager.Instance.textures["buttonBackLevelSelect"], graphics.GraphicsDevice, "");
            btnBackLevelSelect.SetPosition(new Vector2(10, 700));


            AssetManager.Instance.textures.Add("machineGunGrid", Content.Load<Texture2D>("Machine_Gun_Grid"));
            AssetManager.Instance.textures.Add("rocketLauncherGrid", Content.Load<Texture2D>("Rocket_Launcher_Grid"));
            AssetManager.Instance.textures.Add("PAKGrid", Content.Load<Texture2D>("PAK_Grid"));

            AssetManager.Instance.textures.Add("pathGrid", Content.Load<Texture2D>("Path_Grid"));

            AssetManager.Instance.textures.Add("pauseGrid", Content.Load<Texture2D>("Pause_Grid"));
            AssetManager.Instance.textures.Add("homeGrid", Content.Load<Texture2D>("Home_Grid"));

            AssetManager.Instance.textures.Add("resumeButton", Content.Load<Texture2D>("Resume_Button"));
            AssetManager.Instance.textures.Add("exitPauseButton", Content.Load<Texture2D>("Exit_Pause_Button"));



            // Sidebar buttons sit in the 110 pixel strip to the right of the 1280 pixel play area,
            // 110 pixels apart from y 220 down.
            btnMachineGun = new Button(AssetManager.Instance.textures["machineGunGrid"], graphics.GraphicsDevice, "play");
            btnMachineGun.SetPosition(new Vector2(1280, 220));

            btnRocketLauncher = new Button(AssetManager.Instance.textures["rocketLauncherGrid"], graphics.GraphicsDevice, "play");
            btnRocketLauncher.SetPosition(new Vector2(1280, 330));

            btnPAK = new Button(AssetManager.Instance.textures["PAKGrid"], graphics.GraphicsDevice, "play");
            btnPAK.SetPosition(new Vector2(1280, 440));

            btnPathSpecial = new Button(AssetManager.Instance.textures["pathGrid"], graphics.GraphicsDevice, "play");
            // Shares btnPAK's position. The easy level updates and draws only btnPAK, and the
            // special level only this button, so they never overlap on screen.
            btnPathSpecial.SetPosition(new Vector2(1280, 440));


            btnPause = new Button(AssetManager.Instance.textures["pauseGrid"], graphics.GraphicsDevice, "play");
            btnPause.SetPosition(new Vector2(1280, 550));

            btnHome = new Button(AssetManager.Instance.textures["homeGrid"], graphics.GraphicsDevice, "play");
            btnHome.SetPosition(new Vector2(1280, 660));


            btnResume = new Button(AssetManager.Instance.textures["resumeButton"], graphics.GraphicsDevice, "");
            // x = 695 - 140 = 555 and y = 384 - 10 = 374. The exit button below it is at y 454.
            btnResume.SetPosition(new Vector2((GraphicsDevice.Viewport.Width / 2) - 140, (GraphicsDevice.Viewport.Height / 2) - 10));

            btnExitPause = new Button(AssetManager.Instance.textures["exitPauseButton"], graphics.GraphicsDevice, "");
            btnExitPause.SetPosition(new Vector2((GraphicsDevice.Viewport.Width / 2) - 140, (GraphicsDevice.Viewport.Height / 2) + 70));


            // The win and lose exit buttons reuse the pause exit texture and position. Each one is
            // updated only in its own state.
            btnExitWin = new Button(AssetManager.Instance.textures["exitPauseButton"], graphics.GraphicsDevice, "");
            btnExitWin.SetPosition(new Vector2((GraphicsDevice.Viewport.Width / 2) - 140, (GraphicsDevice.Viewport.Height / 2) + 70));

            btnExitLose = new Button(AssetManager.Instance.textures["exitPauseButton"], graphics.GraphicsDevice, "");
            btnExitLose.SetPosition(new Vector2((GraphicsDevice.Viewport.Width / 2) - 140, (GraphicsDevice.Viewport.Height / 2) + 70));
            #endregion Images
        }

        /// <summary>
        /// Clicks take effect one frame late: each case reads a button's isClicked before calling
        /// that button's Update later in the same case. The flag therefore holds what the previous
        /// Update set, and each branch clears it by hand after acting so the transition fires once.
        /// </summary>
        protected override void Update(GameTime gameTime)
        {
            // Previous must be saved before reading the new state. Otherwise both would hold the
            // same reading, and no fresh press would ever be detected.
            previous = current;
            current = Mouse.GetState();

            // Plays on every fresh press in any state, whether or not the press lands on a button.
            if (current.LeftButton == ButtonState.Pressed && previous.LeftButton == ButtonState.Released)
            {
                AssetManager.Instance.soundEffects["buttonClick"].Play();
            }
            
            IsMouseVisible = true;

            switch (CurrentGameState)
            {
                case GameState.MainMenu:
                    // Because Reset runs on every menu frame, entering a level always starts with
                    // no towers, enemies, bullets or bought waypoints, however the player got back
                    // to the menu.
                    Reset();

                    if (btnPlay.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        CurrentGameState = GameState.SelectLevel;
                        btnPlay.isClicked = false;
                    }

                    if (btnCredits.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        CurrentGameState = GameState.Credits;
                        btnCredits.isClicked = false;
                    }

                    if (btnExit.isClicked && previous.LeftButton == ButtonState.Released)
                        Exit();

                    btnPlay.Update(current);
                    btnCredits.Update(current);
                    btnExit.Update(current);
                    break;

                case GameState.SelectLevel:
                    if (btnLevelEasy.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        // Choosing a level sets the starting Health and Money: 100 and 400 on
                        // easy, 200 and 400 on special. Player.Wave was already set to 0 by Reset
                        // on the menu.
                        Player.Health = 100;
                        Player.Money = 400;

                        CurrentGameState = GameState.LevelEasy;
                        btnLevelEasy.isClicked = false;
                    }

                    if (btnLevelSpecial.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        Player.Health = 200;
                        Player.Money = 400;

                        CurrentGameState = GameState.LevelSpecial;
                        btnLevelSpecial.isClicked = false;
                    }

                    if (btnBackLevelSelect.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        CurrentGameState = GameState.MainMenu;
                        btnBackLevelSelect.isClicked = false;
                    }

                    btnLevelEasy.Update(current);
                    btnLevelSpecial.Update(current);
                    btnBackLevelSelect.Update(current);
                    break;

                case GameState.LevelEasy:
                    // Stop is called on every frame while a level runs. Leaving through home, win,
                    // lose or pause-exit starts the menu song again.
                    MediaPlayer.Stop();

                    if (btnHome.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        MediaPlayer.Play(AssetManager.Instance.songs["mainMenuSong"]);

                        CurrentGameState = GameState.MainMenu;
                        btnHome.isClicked = false;
                    }

                    // Pause never calls Reset, so towers, enemies, bullets and money are kept, and
                    // Resume continues the level saved in PreviousGameState.
                    if (btnPause.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        PreviousGameState = GameState.LevelEasy;

                        CurrentGameState = GameState.Pause;
                        btnPause.isClicked = false;
                    }


                    // isClicked is not cleared here, so the type is re-armed on every frame the
                    // flag stays true.
                    if (btnMachineGun.isClicked == true)
                    {
                        setMachineGun = true;
                        setRocketLauncher = false;
                        setPAK = false;
                    }

                    // A purchase takes two clicks. The first click, on the sidebar button, arms
                    // the tower type. The second click, a fresh press inside ValidPos with enough
                    // money, places it. The sidebar buttons sit at x 1280, outside ValidPos, so
                    // the arming click can never place a tower itself. The arm flag stays set
                    // until a tower is placed, another type is armed or Reset runs.
                    if (setMachineGun == true && current.LeftButton == ButtonState.Pressed && Player.Money >= 150 && previous.LeftButton == ButtonState.Released && ValidPos(current))
                    {
                        // The cost check and the deduction match: 150 for a machine gun, 200 for a
                        // rocket launcher and 250 for a PAK. Starting from 400, one machine gun
                        // leaves 250, which is just enough for a PAK and leaves 0. The tower is
                        // placed at the click point.
                        Towers.Add(new MachineGun(new Vector2(current.X, current.Y), 0, AssetManager.Instance.textures["machineGun"], AssetManager.Instance.soundEffects["machineGunShoot"], 5, 100, 150));

                        AssetManager.Instance.soundEffects["setTower"].Play();

                        Player.Money -= 150;

                        setMachineGun = false;
                    }


                    if (btnRocketLauncher.isClicked == true)
                    {
                        setRocketLauncher = true;
                        setMachineGun = false;
                        setPAK = false;
                    }

                    if (setRocketLauncher == true && current.LeftButton == ButtonState.Pressed && Player.Money >= 200 && previous.LeftButton == ButtonState.Released && ValidPos(current))
                    {
                        Towers.Add(new RocketLauncher(new Vector2(current.X, current.Y), 0, AssetManager.Instance.textures["rocketLauncher"], AssetManager.Instance.soundEffects["rocketLauncherShoot"], 10, 200, 150));

                        AssetManager.Instance.soundEffects["setTower"].Play();

                        Player.Money -= 200;

                        setRocketLauncher = false;
                    }


                    if (btnPAK.isClicked == true)
                    {
                        setPAK = true;
                        setMachineGun = false;
                        setRocketLauncher = false;
                    }

                    if (setPAK == true && current.LeftButton == ButtonState.Pressed && Player.Money >= 250 && previous.LeftButton == ButtonState.Released && ValidPos(current))
                    {
                        Towers.Add(new PAK(new Vector2(current.X, current.Y), 0, AssetManager.Instance.textures["PAK"], AssetManager.Instance.soundEffects["PAKShoot"], 15, 150, 150));

                        AssetManager.Instance.soundEffects["setTower"].Play();

                        Player.Money -= 250;

                        setPAK = false;
                    }

                    btnMachineGun.Update(current);
                    btnRocketLauncher.Update(current);
                    btnPAK.Update(current);
                    btnPause.Update(current);
                    btnHome.Update(current);

                    // On a level, each frame runs in this order: every tower acts on Wave and
                    // Bullets, then every enemy moves, then Player.Update gets the same two lists.
                    foreach (Tower tower in Towers)
                    {
                        tower.Update(tower, Wave, Bullets, gameTime);
                    }
                    foreach (var enemy in Wave)
                    {
                        // The easy level passes "easy" and no path. The special level passes
                        // "special" and the PathSpecial list.
                        enemy.Update(enemy, "easy", Player, gameTime, null);
                    }

                    Player.Update(Wave, Bullets);

                    break;
                case GameState.LevelSpecial:
                    MediaPlayer.Stop();

                    if (btnHome.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        MediaPlayer.Play(AssetManager.Instance.songs["mainMenuSong"]);

                        CurrentGameState = GameState.MainMenu;
                        btnHome.isClicked = false;
                    }

                    if (btnPause.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        PreviousGameState = GameState.LevelSpecial;

                        CurrentGameState = GameState.Pause;
                        btnPause.isClicked = false;
                    }


                    // On the special level only the machine gun and rocket launcher can be armed,
                    // and btnPathSpecial takes the third sidebar slot.
                    if (btnMachineGun.isClicked == true)
                    {
                        setMachineGun = true;
                        setRocketLauncher = false;
                    }

                    if (setMachineGun == true && current.LeftButton == ButtonState.Pressed && Player.Money >= 150 && previous.LeftButton == ButtonState.Released && ValidPos(current))
                    {
                        Towers.Add(new MachineGun(new Vector2(current.X, current.Y), 0, AssetManager.Instance.textures["machineGun"], AssetManager.Instance.soundEffects["machineGunShoot"], 5, 100, 150));

                        AssetManager.Instance.soundEffects["setTower"].Play();

                        Player.Money -= 150;

                        setMachineGun = false;
                    }


                    if (btnRocketLauncher.isClicked == true)
                    {
                        setRocketLauncher = true;
                        setMachineGun = false;
                    }

                    if (setRocketLauncher == true && current.LeftButton == ButtonState.Pressed && Player.Money >= 200 && previous.LeftButton == ButtonState.Released && ValidPos(current))
                    {
                        Towers.Add(new RocketLauncher(new Vector2(current.X, current.Y), 0, AssetManager.Instance.textures["rocketLauncher"], AssetManager.Instance.soundEffects["rocketLauncherShoot"], 10, 200, 150));

                        AssetManager.Instance.soundEffects["setTower"].Play();

                        Player.Money -= 200;

                        setRocketLauncher = false;
                    }


                    // A path purchase needs one fresh click, at least 100 money and room left
                    // (count below 1280). Unlike tower arming, it acts on that click and clears
                    // the button flag.
                    if (btnPathSpecial.isClicked && previous.LeftButton == ButtonState.Released && Player.Money >= 100 && count < 1280)
                    {
                        // Each purchase adds one random waypoint at x = count. For example, the
                        // first purchase goes at x 100 and the second at x 250.
                        RndPath();

                        AssetManager.Instance.soundEffects["setTower"].Play();

                        Player.Money -= 100;

                        btnPathSpecial.isClicked = false;
                    }


                    btnMachineGun.Update(current);
                    btnRocketLauncher.Update(current);
                    btnPathSpecial.Update(current);
                    btnPause.Update(current);
                    btnHome.Update(current);

                    foreach (Tower tower in Towers)
                    {
                        tower.Update(tower, Wave, Bullets, gameTime);
                    }
                    foreach (var enemy in Wave)
                    {
                        enemy.Update(enemy, "special", Player, gameTime, PathSpecial);
                    }

                    Player.Update(Wave, Bullets);

                    break;

                case GameState.Win:
                    // Update never switches into Win or Lose itself. These cases only handle
                    // leaving, which restarts the menu song, resets the run and returns to the
                    // menu.
                    if (btnExitWin.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        MediaPlayer.Play(AssetManager.Instance.songs["mainMenuSong"]);

                        Reset();

                        CurrentGameState = GameState.MainMenu;
                        btnExitWin.isClicked = false;
                    }

                    btnExitWin.Update(current);
                    break;

                case GameState.Lose:
                    if (btnExitLose.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        MediaPlayer.Play(AssetManager.Instance.songs["mainMenuSong"]);

                        Reset();

                        CurrentGameState = GameState.MainMenu;
                        btnExitLose.isClicked = false;
                    }

                    btnExitLose.Update(current);
                    break;

                case GameState.Credits:

                    if (btnBack.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        CurrentGameState = GameState.MainMenu;
                        btnBack.isClicked = false;
                    }

                    btnBack.Update(current);
                    break;

                case GameState.Pause:
                    if (btnResume.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        // Goes back to the level recorded on entry to Pause. That level's case
                        // then calls MediaPlayer.Stop again on its next frame.
                        CurrentGameState = PreviousGameState;
                        btnResume.isClicked = false;
                    }

                    if (btnExitPause.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        MediaPlayer.Play(AssetManager.Instance.songs["mainMenuSong"]);

                        // Leaving from Pause throws the run away: Reset clears it and the menu
                        // song starts again.
                        Reset();

                        CurrentGameState = GameState.MainMenu;
                        btnExitPause.isClicked = false;
                    }

                    btnResume.Update(current);
                    btnExitPause.Update(current);
                    break;
            }

            base.Update(gameTime);
        }

        /// <summary>
        /// Mouse positions are integers, so this accepts x from 31 to 1249 and y from 31 to 739.
        /// That keeps towers inside the 1280 pixel play area and off the sidebar. For example, a
        /// click at x 1260 is rejected.
        /// </summary>
        private bool ValidPos(MouseState current)
        {
            if (current.Position.X < 1250 && current.Position.X > 30 && current.Position.Y > 30 && current.Position.Y < 740)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Empties the run lists and disarms every tower type. PathSpecial is replaced with a new
        /// three-point list and the waypoint x goes back to its start. Health and Money are left
        /// alone because level selection sets them.
        /// </summary>
        private void Reset()
        {
            Player.Wave = 0;
            Wave.Clear();
            Towers.Clear();
            Bullets.Clear();

            setMachineGun = false;
            setRocketLauncher = false;
            setPAK = false;

            PathSpecial = new List<Vector2>()
            {
            new Vector2(10, 415),
            new Vector2(1240, 415),
            new Vector2(1360, 415)
            };

            // Restoring 100 lets the next special run buy all 8 waypoints again.
            count = 100;
        }

        /// <summary>
        /// Uses Random.Next(100, 600), whose upper bound is exclusive, so y is picked from 100 to
        /// 599 at x = count. count then moves 150 to the right for the next purchase.
        /// </summary>
        private void RndPath()
        {
            Random rnd = new Random();

            AddSpecialPath(new Vector2(count, rnd.Next(100, 600)));

            count += 150;
        }


        /// <summary>
        /// Drops the two end points, appends newCP, then appends the end pair again so the end
        /// stays last. For example, [(10,415),(1240,415),(1360,415)] with newCP (100,300) becomes
        /// [(10,415),(100,300),(1240,425),(1360,425)]. The list always holds at least three points
        /// when this runs, so both removals find an element.
        /// </summary>
        private void AddSpecialPath(Vector2 newCP)
        {
            PathSpecial.Remove(PathSpecial[PathSpecial.Count-1]);
            PathSpecial.Remove(PathSpecial[PathSpecial.Count - 1]);
            PathSpecial.Add(newCP);
            // The rebuilt end pair uses y 425, while the initial and reset lists use 415.
            PathSpecial.Add(new Vector2(1240, 425));
            PathSpecial.Add(new Vector2(1360, 425));
        }

        /// <summary>
        /// Draws only the current state's screen.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Deferred sorting keeps call order, so later draws land on top: background, then
            // towers, enemies, bullets, path lines, and finally the HUD and buttons. PointClamp
            // keeps scaled textures sharp.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, SamplerState.PointClamp, null, null, null);

            switch (CurrentGameState)
            {
                #region GameStateMainMenu
                case GameState.MainMenu:
                    spriteBatch.Draw(AssetManager.Instance.textures["mainMenu"], new Rectangle(0, 0, 1390, 768), Color.White);

                    btnPlay.Draw(spriteBatch);
                    btnCredits.Draw(spriteBatch);
                    btnExit.Draw(spriteBatch);
                    break;
                #endregion GameStateMainMenu

                #region GameStateSelectLevel
                case GameState.SelectLevel:
                    spriteBatch.Draw(AssetManager.Instance.textures["levelSelect"], new Rectangle(0, 0, 1390, 768), Color.White);
                    spriteBatch.DrawString(AssetManager.Instance.spriteFonts["inGameFont30"], "Select Level", new Vector2((GraphicsDevice.Viewport.Width / 2) - 80, 80), Color.Black);

                    btnLevelEasy.Draw(spriteBatch);
                    btnLevelSpecial.Draw(spriteBatch);

                    btnBackLevelSelect.Draw(spriteBatch);
                    break;
                #endregion GameStateSelectLevel

                #region GameStateLevelEasy
                case GameState.LevelEasy:
                    // The level background covers only x 0 to 1279. The 110 pixel strip to the
                    // right (1390 - 1280) holds the heart and money tiles and the sidebar buttons.
                    spriteBatch.Draw(AssetManager.Instance.textures["levelEasyPlay"], new Rectangle(0, 0, 1280, 768), Color.White);

                    foreach (Tower tower in Towers)
                    {
                        tower.Draw(spriteBatch);
                    }
                    foreach (var enemy in Wave)
                    {
                        // Hidden enemies and bullets remain in their lists but are skipped when
                        // drawing.
                        if (enemy.isVisible)
                        {
                            enemy.Draw(spriteBatch);
                        }
                    }
                    foreach (Bullet bullet in Bullets)
                    {
                        if (bullet.isVisible)
                        {
                            bullet.Draw(spriteBatch);
                        }
                    }

                    // Heart and money tiles are 110 by 110, stacked at y 0 and 110 above the first
                    // sidebar button at y 220.
                    spriteBatch.Draw(AssetManager.Instance.textures["heartGrid"], new Rectangle(1280, 0, 110, 110), Color.White);
                    spriteBatch.Draw(AssetManager.Instance.textures["dollarGrid"], new Rectangle(1280, 110, 110, 110), Color.White);

                    // The wave total shown is 50 on the easy level and 30 on the special level,
                    // the last wave before Player.Update declares the win.
                    spriteBatch.DrawString(AssetManager.Instance.spriteFonts["inGameFont20"], string.Format("Wave {0}/50", Player.Wave), new Vector2(25, 125), Color.Black);
                    // Health and money text is drawn 40 pixels right of each tile's left edge, at
                    // x 1320.
                    spriteBatch.DrawString(AssetManager.Instance.spriteFonts["inGameFont30"], Player.Health.ToString(), new Vector2(1320, 30), Color.Black);
                    spriteBatch.DrawString(AssetManager.Instance.spriteFonts["inGameFont30"], Player.Money.ToString(), new Vector2(1320, 140), Color.Black);

                    btnMachineGun.Draw(spriteBatch);
                    btnRocketLauncher.Draw(spriteBatch);
                    btnPAK.Draw(spriteBatch);
                    btnPause.Draw(spriteBatch);
                    btnHome.Draw(spriteBatch);
                    break;
                #endregion GameStateLevelEasy

                #region GameStateLevelSpecial
                case GameState.LevelSpecial:
                    spriteBatch.Draw(AssetManager.Instance.textures["levelSpecialPlay"], new Rectangle(0, 0, 1280, 768), Color.White);

                    foreach (Tower tower in Towers)
                    {
                        tower.Draw(spriteBatch);
                    }
                    foreach (var enemy in Wave)
                    {
                        if (enemy.isVisible)
                        {
                            enemy.Draw(spriteBatch);
                        }
                    }
                    foreach (Bullet bullet in Bullets)
                    {
                        if (bullet.isVisible)
                        {
                            bullet.Draw(spriteBatch);
                        }
                    }

                    // Joins consecutive waypoints, which gives Count - 1 segments. The three-point
                    // start list draws two segments, and each purchase adds one more.
                    for (int i = 0; i < PathSpecial.Count - 1; i++)
                    {
                        DrawLine(PathSpecial[i], PathSpecial[i + 1]);
                    }

                    spriteBatch.Draw(AssetManager.Instance.textures["heartGrid"], new Rectangle(1280, 0, 110, 110), Color.White);
                    spriteBatch.Draw(AssetManager.Instance.textures["dollarGrid"], new Rectangle(1280, 110, 110, 110), Color.White);

                    spriteBatch.DrawString(AssetManager.Instance.spriteFonts["inGameFont20"], string.Format("Wave {0}/30", Player.Wave), new Vector2(25, 125), Color.Black);
                    spriteBatch.DrawString(AssetManager.Instance.spriteFonts["inGameFont30"], Player.Health.ToString(), new Vector2(1320, 30), Color.Black);
                    spriteBatch.DrawString(AssetManager.Instance.spriteFonts["inGameFont30"], Player.Money.ToString(), new Vector2(1320, 140), Color.Black);

                    btnMachineGun.Draw(spriteBatch);
                    btnRocketLauncher.Draw(spriteBatch);
                    btnPathSpecial.Draw(spriteBatch);
                    btnPause.Draw(spriteBatch);
                    btnHome.Draw(spriteBatch);
                    break;
                #endregion GameStateLevelSpecial

                #region GameStateCredits
                case GameState.Credits:
                    spriteBatch.Draw(AssetManager.Instance.textures["credits"], new Rectangle(0, 0, 1390, 768), Color.White);
                    spriteBatch.DrawString(AssetManager.Instance.spriteFonts["inGameFont30"], "MultiMediaTechnology - Example Academy - MultiMediaProjekt1 - Jane Doe", new Vector2(160, graphics.GraphicsDevice.Viewport.Height / 2), Color.Black);
                    btnBack.Draw(spriteBatch);
                    break;
                #endregion GameStateCredits

                #region GameStatePause
                case GameState.Pause:
                    // Pause, win and lose each draw a 426 by 710 panel at (426, 29) with their
                    // buttons. The level contents are not drawn in these states.
                    spriteBatch.Draw(AssetManager.Instance.textures["pause"], new Rectangle(426, 29, 426, 710), Color.White);
                    btnResume.Draw(spriteBatch);
                    btnExitPause.Draw(spriteBatch);
                    break;
                #endregion GameStatePause

                #region GameStateWin
                case GameState.Win:
                    spriteBatch.Draw(AssetManager.Instance.textures["win"], new Rectangle(426, 29, 426, 710), Color.White);
                    btnExitWin.Draw(spriteBatch);
                    break;
                #endregion GameStateWin

                #region GameStateLose
                case GameState.Lose:
                    spriteBatch.Draw(AssetManager.Instance.textures["lose"], new Rectangle(426, 29, 426, 710), Color.White);
                    btnExitLose.Draw(spriteBatch);
                    break;
                    #endregion GameStateLose
            }
            spriteBatch.End();

            base.Draw(gameTime);
        }

        /// <summary>
        /// Stretches the line texture into a rectangle that is 1 pixel tall and as wide as the
        /// distance between the points. The rectangle is anchored at p2 and rotated around its top
        /// left corner by the angle of p1 - p2, so it reaches p1. For example, p1 (10,415) and p2
        /// (1240,415) give an angle of π and a length of 1230, so the strip runs left from x 1240
        /// to x 10.
        /// </summary>
        private void DrawLine(Vector2 p1, Vector2 p2)
        {
            var angle = (float)Math.Atan2(p1.Y - p2.Y, p1.X - p2.X);
            var length = Vector2.Distance(p1, p2);

            spriteBatch.Draw(AssetManager.Instance.textures["line"], new Rectangle((int)p2.X, (int)p2.Y, (int)length, 1), null, Color.Black, angle, Vector2.Zero, SpriteEffects.None, 0);
        }
    }
}
