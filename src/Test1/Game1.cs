/*
 * Runs a two-level tower defence game as a screen state machine: Update switches on
 * CurrentGameState to handle clicks, and Draw switches on the same state to render that screen. On
 * each frame in a level, it places any tower bought from the sidebar. Each tower then aims homing
 * bullets at its nearest enemy, and enemies walk a waypoint list. The player is charged for leaks
 * and paid for kills, and hidden enemies and bullets are removed. Clearing a wave makes CreateWave
 * build the next one with twice the wave number of enemies, until the level's limit is passed.
 * Reset, run on every main menu frame, empties the shared lists and restores the special path.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Test1
{
    /// <summary>
    /// The framework calls Initialize once, which in turn triggers LoadContent, and then calls
    /// Update and Draw once per frame. The fields below are shared by all screens and keep their
    /// values between screens unless Reset or a level choice overwrites them.
    /// </summary>
    public class Game1 : Game
    {
        // Initialisation variables
        // *************************************************
        private readonly GraphicsDeviceManager graphics;
        /// <summary>
        /// Created in LoadContent and used by Draw and DrawLine; Draw brackets every frame's
        /// drawing in one Begin and End pair.
        /// </summary>
        private SpriteBatch spriteBatch;
        /// <summary>
        /// Spans the whole viewport; it is set in LoadContent because the device size is only known
        /// there.
        /// </summary>
        private Rectangle mainFrame;
        private SpriteFont fontInGame30;
        private SpriteFont fontInGame20;
        /// <summary>
        /// The enemies currently on the field. CreateWave replaces it whole when it empties. It
        /// must be non-null before the first Update, because the main menu calls Reset, which
        /// clears it.
        /// </summary>
        private List<Enemy> wave;

        // Sounds
        private SoundEffect buttonClick;
        /// <summary>
        /// Played each time a tower is placed or a path point is bought.
        /// </summary>
        private SoundEffect setTower;
        /// <summary>
        /// Win and lose each play once, on the frame the state switches to Win or Lose.
        /// </summary>
        private SoundEffect win;
        private SoundEffect lose;
        /// <summary>
        /// Looped from LoadContent and restarted whenever a screen goes back to the main menu; the
        /// level states stop the media player every frame.
        /// </summary>
        private Song mainMenuSound;

        // Player instance
        private readonly Player player = new Player();


        /// <summary>
        /// Loaded in LoadContent from the same asset names that CreateWave passes to each enemy it
        /// builds.
        /// </summary>
        public SoundEffect HumanDeath { get; set; }
        public SoundEffect TankDeath { get; set; }
        public SoundEffect JetDeath { get; set; }

        // GameState enumerator
        private enum GameState
        {
            /// <summary>
            /// MainMenu is the first member and so the default value, which is why the game starts
            /// on the main menu without any assignment.
            /// </summary>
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
        /// PreviousGameState records which level was paused so Resume can return to it;
        /// CurrentGameState picks the branch in both Update and Draw.
        /// </summary>
        private GameState PreviousGameState, CurrentGameState;

        // Mouse
        public MouseState current, previous;

        // Buttons
        private Button btnPlay, btnCredits, btnExit, btnBack, btnLevelEasy,
            btnLevelSpecial,btnBackLevelSelect, btnMachineGun, btnRocketLauncher,
            btnPAK, btnPathSpecial, btnPause, btnHome, btnResume,btnExitPause,
            btnExitWin, btnExitLose;

        // Easy tower logic
        private bool setMachineGun, setRocketLauncher, setPAK;
        /// <summary>
        /// Towers placed in the current level; Reset clears them, so towers never carry over into
        /// another game.
        /// </summary>
        private readonly List<Tower> towers = new List<Tower>();
        /// <summary>
        /// Bullets from every tower share one list. Each bullet carries the tower that fired it, so
        /// the tower loop can move only that tower's bullets.
        /// </summary>
        private readonly List<Bullet> bullets = new List<Bullet>();

        // Path logic
        private readonly Vector2[] pathEasy =
        {
            new Vector2(10,365),new Vector2(50,365),new Vector2(90,380),
            new Vector2(130,425),new Vector2(170,515),new Vector2(210,560),
            new Vector2(250,565),new Vector2(290,560),new Vector2(330,550),
            new Vector2(370,525),new Vector2(410,455),new Vector2(430,355),
            new Vector2(450,260),new Vector2(490,215),new Vector2(530,215),
            new Vector2(570,230),new Vector2(590,260),new Vector2(590,320),
            new Vector2(580,390),new Vector2(580,450),new Vector2(590,515),
            new Vector2(610,550),new Vector2(640,575),new Vector2(680,585),
            new Vector2(720,585),new Vector2(760,570),new Vector2(800,540),
            new Vector2(840,500),new Vector2(880,435),new Vector2(920,345),
            new Vector2(940,285),new Vector2(960,245),new Vector2(980,215),
            new Vector2(1000,200),new Vector2(1020,195),new Vector2(1060,200),
            new Vector2(1090,230),new Vector2(1100,270),new Vector2(1100,350),
            new Vector2(1120,400),new Vector2(1140,425),new Vector2(1160,440),
            new Vector2(1180,440),new Vector2(1220,445),new Vector2(1260,445),
            new Vector2(1340,445),new Vector2(1390,445)
        };
        /// <summary>
        /// Waypoints for the special level, in the order enemies visit them. AddSpecialPath inserts
        /// bought points before the last two entries and Reset rebuilds this default list, so it is
        /// a mutable list rather than an array.
        /// </summary>
        private List<Vector2> pathSpecial = new List<Vector2>()
        {
            new Vector2(10,415),new Vector2(1240,415), new Vector2(1360,415)
        };


        // Random path logic
        private float count = 100f;

        // *************************************************

        public Game1()
        {
            // Initialisation
            // *************************************************
            graphics = new GraphicsDeviceManager(this)
            {
                PreferredBackBufferWidth = 1390,
                PreferredBackBufferHeight = 768
            };
            // Applies the 1390 by 768 back buffer: a 1280 wide play area plus a 110 wide sidebar
            // at x 1280, used by the level screens.
            graphics.ApplyChanges();
            // Every asset name passed to Content.Load below is resolved under this folder.
            Content.RootDirectory = "Content";
            // *************************************************
        }

        /// <summary>
        /// Builds the first wave before base.Initialize, which is where the framework calls
        /// LoadContent. The wave only has to exist here, since the main menu clears it before any
        /// level starts.
        /// </summary>
        protected override void Initialize()
        {
            // Create the first wave with 2 enemies
            wave = CreateWave(2);

            base.Initialize();
        }


        // Wave logic
        // *************************************************

        private List<Enemy> CreateWave(int size)
            // dynamically create wave according to the players wave value
        {
            var wave = new List<Enemy>();
            // A new generator per call; it alone decides the mix of enemy kinds in this wave.
            var rnd = new Random();

            // Enemies are spaced 32 pixels apart, leftward from x 0: with size 3 they start at x
            // 0, -32 and -64, all at y 365. That is the height of the first easy waypoint, so they
            // enter in a line.
            for (var i = 0; i < size; i++)
            {
                // rnd value btw 0 and 100, wich defines what kind of enemy to add
                var rndKind = rnd.Next(0, 101);

                // Next(0, 101) returns 0 to 100 inclusive. So 0 to 50 (51 values) give a Human, 51
                // to 80 (30 values) a Tank, and 81 to 100 (20 values) a Jet; the last test holds
                // for every value Next can return here.
                if (rndKind <= 50)
                {
                    // Each kind gets its own texture, death sound and a fixed set of numeric
                    // arguments that differ per kind.
                    wave.Add(new Human(Content.Load<Texture2D>("Human"), Content.Load<SoundEffect>("death_human"), new Vector2(i * -32, 365), 20, 80f, 5, 25));
                }
                else if (rndKind <= 80)
                {
                    wave.Add(new Tank(Content.Load<Texture2D>("Tank"), Content.Load<SoundEffect>("death_tank"), new Vector2(i * -32, 365), 50, 50f, 20, 50));
                }
                else if (rndKind <= 100)
                {
                    wave.Add(new Jet(Content.Load<Texture2D>("Jet"), Content.Load<SoundEffect>("death_jet"), new Vector2(i * -32, 365), 35, 100f, 10, 75));
                }
            }

            // Returns an empty list when size is zero or less, which the level loop would treat as
            // a cleared wave on its next frame.
            return wave;
        }

        // *************************************************


        // Content (loading sound, textures,...)
        // *************************************************

        protected override void LoadContent()
        {
            // set mainframe
            mainFrame = new Rectangle(0, 0, GraphicsDevice.Viewport.Width, GraphicsDevice.Viewport.Height);
            // SpriteBatch
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Create Fonts
            fontInGame30 = Content.Load<SpriteFont>("fontInGame30");
            fontInGame20 = Content.Load<SpriteFont>("fontInGame20");
            // Sounds

            mainMenuSound = Content.Load<Song>("main_menu_sound");
            // Played on every fresh left press, wherever the cursor is (see Update).
            buttonClick = Content.Load<SoundEffect>("button_click");
            HumanDeath = Content.Load<SoundEffect>("death_human");
            TankDeath = Content.Load<SoundEffect>("death_tank");
            JetDeath = Content.Load<SoundEffect>("death_jet");
            // Replaces the system cursor with the Cursor texture, with its hotspot one pixel in
            // from the top left corner.
            Mouse.SetCursor(MouseCursor.FromTexture2D(Content.Load<Texture2D>("Cursor"), 1, 1));
            setTower = Content.Load<SoundEffect>("set_tower");
            win = Content.Load<SoundEffect>("win");
            lose = Content.Load<SoundEffect>("lose");

            // play mainMenuSound
            MediaPlayer.Play(mainMenuSound);
            // Keeps the menu song looping until a level's Update stops the media player.
            MediaPlayer.IsRepeating = true;

            // Create Buttons

            btnPlay = new Button(Content.Load<Texture2D>("Play_Button"), graphics.GraphicsDevice, "");
            // Play, Credits and Exit share an x of half the viewport width minus 80, which is 615
            // with the 1390 wide buffer, and sit 70 pixels apart vertically.
            btnPlay.SetPosition(new Vector2(
                GraphicsDevice.Viewport.Width / 2 - 80,
                354
            ));
            btnCredits = new Button(Content.Load<Texture2D>("Credits_Button"), graphics.GraphicsDevice, "");
            btnCredits.SetPosition(new Vector2(
                GraphicsDevice.Viewport.Width / 2 - 80,
                424
            ));
            btnExit = new Button(Content.Load<Texture2D>("Exit_Button"), graphics.GraphicsDevice, "");
            btnExit.SetPosition(new Vector2(
                GraphicsDevice.Viewport.Width / 2 - 80,
                494
            ));
            // This and the level select back button share the bottom left corner; they are drawn
            // on different screens.
            btnBack = new Button(Content.Load<Texture2D>("Back_Button"), graphics.GraphicsDevice, "");
            btnBack.SetPosition(new Vector2(
                10,
                700
            ));

            // The two level cards sit side by side at x 60 and x 720.
            btnLevelEasy = new Button(Content.Load<Texture2D>("Level_Easy"), graphics.GraphicsDevice, "select");
            btnLevelEasy.SetPosition(new Vector2(
                60,
                204
            ));
            btnLevelSpecial = new Button(Content.Load<Texture2D>("Level_Special"), graphics.GraphicsDevice, "select");
            btnLevelSpecial.SetPosition(new Vector2(
                720,
                204
            ));
            btnBackLevelSelect = new Button(Content.Load<Texture2D>("Back_Button_LevelSelect"), graphics.GraphicsDevice, "");
            btnBackLevelSelect.SetPosition(new Vector2(
                10, 700
            ));

            // Sidebar buttons stack at x 1280 below the health and money cells, each 110 pixels
            // lower than the last.
            btnMachineGun = new Button(Content.Load<Texture2D>("Machine_Gun_Grid"), graphics.GraphicsDevice, "play");
            btnMachineGun.SetPosition(new Vector2(1280, 220));
            btnRocketLauncher = new Button(Content.Load<Texture2D>("Rocket_Launcher_Grid"), graphics.GraphicsDevice, "play");
            btnRocketLauncher.SetPosition(new Vector2(1280, 330));
            btnPAK = new Button(Content.Load<Texture2D>("PAK_Grid"), graphics.GraphicsDevice, "play");
            btnPAK.SetPosition(new Vector2(1280, 440));
            // Shares PAK's slot at y 440: the special level shows and updates this button there
            // instead of the PAK button.
            btnPathSpecial = new Button(Content.Load<Texture2D>("Path_Grid"), graphics.GraphicsDevice, "play");
            btnPathSpecial.SetPosition(new Vector2(1280, 440));
            btnPause = new Button(Content.Load<Texture2D>("Pause_Grid"), graphics.GraphicsDevice, "play");
            btnPause.SetPosition(new Vector2(1280, 550));
            btnHome = new Button(Content.Load<Texture2D>("Home_Grid"), graphics.GraphicsDevice, "play");
            btnHome.SetPosition(new Vector2(1280, 660));

            // Resume and the exit button below are placed relative to the viewport centre; with a
            // 1390 by 768 buffer they land at x 555 and at y 374 and 464.
            btnResume = new Button(Content.Load<Texture2D>("Resume_Button"), graphics.GraphicsDevice, "");
            btnResume.SetPosition(new Vector2(
                GraphicsDevice.Viewport.Width / 2 - 140,
                GraphicsDevice.Viewport.Height / 2 - 10
            ));
            btnExitPause = new Button(Content.Load<Texture2D>("Exit_Pause_Button"), graphics.GraphicsDevice, "");
            btnExitPause.SetPosition(new Vector2(
                GraphicsDevice.Viewport.Width / 2 - 140,
                GraphicsDevice.Viewport.Height / 2 + 70
            ));

            // Pause, Win and Lose each use a separate Button with the same texture and position,
            // and each state updates and draws only its own.
            btnExitWin = new Button(Content.Load<Texture2D>("Exit_Pause_Button"), graphics.GraphicsDevice, "");
            btnExitWin.SetPosition(new Vector2(
                GraphicsDevice.Viewport.Width / 2 - 140,
                GraphicsDevice.Viewport.Height / 2 + 70
            ));


            btnExitLose = new Button(Content.Load<Texture2D>("Exit_Pause_Button"), graphics.GraphicsDevice, "");
            btnExitLose.SetPosition(new Vector2(
                GraphicsDevice.Viewport.Width / 2 - 140,
                GraphicsDevice.Viewport.Height / 2 + 70
            ));
        }

        // *************************************************

        protected override void Update(GameTime gameTime)
        {
            // Get mouse state
            // *************************************************
            previous = current;
            // previous now holds last frame's state, so a button pressed now and released before
            // marks the first frame of a click. The branches below use this to act once per press
            // rather than on every held frame.
            current = Mouse.GetState();
            // *************************************************
            
            // Play sound on left mouse button press
            // *************************************************
            if (current.LeftButton == ButtonState.Pressed && previous.LeftButton == ButtonState.Released)
            {
                // Plays on any fresh press, not only on buttons, so clicks that place a tower also
                // play it.
                buttonClick.Play();
            }

            // *************************************************

            IsMouseVisible = true;
            // Switch CurrentGameState
            switch (CurrentGameState)
            {
                // The menu calls Reset on every frame it is shown. So towers, bullets, the wave
                // and the special path are empty or default whenever a level is chosen.
                case GameState.MainMenu:
                    Reset();
                    // isClicked is read before btnPlay.Update runs with this frame's mouse state
                    // below, and the button must also have been released last frame. The flag is
                    // cleared here so the next screen does not see it.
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
                    {
                        Exit();
                    }

                    // Updated after the checks above, so those checks see the flags as they were
                    // before this frame's mouse state was applied; every state follows this order.
                    btnPlay.Update(current);
                    btnCredits.Update(current);
                    btnExit.Update(current);
                    break;
                case GameState.SelectLevel:
                    if (btnLevelEasy.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        // Health and money are set when a level is chosen, not in Reset; the easy
                        // level starts with 100 health and 400 money.
                        player.Health = 100;
                        player.Money = 400;
                        CurrentGameState = GameState.LevelEasy;
                        btnLevelEasy.isClicked = false;
                    }
                    if (btnLevelSpecial.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        // The special level gets double the health, 200, with the same 400 money.
                        player.Health = 200;
                        player.Money = 400;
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
                // Stopping the player on each level frame keeps the menu song silent while the
                // level runs; Home and the exit buttons restart it.
                case GameState.LevelEasy:
                    // Stop mediaplayer
                    MediaPlayer.Stop();

                    // Returns to the menu directly; the menu's own Reset then clears the level on
                    // its first frame.
                    if (btnHome.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        MediaPlayer.Play(mainMenuSound);
                        CurrentGameState = GameState.MainMenu;
                        btnHome.isClicked = false;
                    }

                    if (btnPause.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        // Remembering the level lets Pause resume into it. Nothing in the level
                        // runs while paused, because only the Pause branch executes.
                        PreviousGameState = GameState.LevelEasy;
                        CurrentGameState = GameState.Pause;
                        btnPause.isClicked = false;
                    }

                    // Towers setup
                    // MachineGun
                    if (btnMachineGun.isClicked)
                    {
                        // Choosing a tower clears the other two flags, so at most one placement is
                        // pending in this level.
                        setMachineGun = true;
                        setRocketLauncher = false;
                        setPAK = false;
                    }
                    // The tower goes at the cursor on the first frame of a new press. For example,
                    // from 400 starting money a machine gun leaves 250.
                    if (setMachineGun && current.LeftButton == ButtonState.Pressed && player.Money >= 150 && previous.LeftButton == ButtonState.Released)
                    {
                        // Money is only taken when the placement succeeds. Clicking a button with
                        // too little money leaves the flag set until the player can afford the
                        // tower or picks another.
                        towers.Add(new MachineGun(new Vector2(current.X, current.Y), 0, Content.Load<Texture2D>("Machine_Gun"), Content.Load<SoundEffect>("Machine_Gun_Shoot"), 10, 100, 150));
                        setTower.Play();
                        player.Money -= 150;
                        setMachineGun = false;
                    }

                    // RocketLauncher
                    if (btnRocketLauncher.isClicked)
                    {
                        setRocketLauncher = true;
                        setMachineGun = false;
                        setPAK = false;
                    }

                    if (setRocketLauncher && current.LeftButton == ButtonState.Pressed && player.Money >= 200 && previous.LeftButton == ButtonState.Released)
                    {
                        // Costs 200: from 400, a rocket launcher and then a machine gun leave 50.
                        towers.Add(new RocketLauncher(new Vector2(current.X, current.Y), 0, Content.Load<Texture2D>("Rocket_Launcher"), Content.Load<SoundEffect>("Rocket_Launcher_Shoot"), 15, 200, 150));
                        setTower.Play();
                        player.Money -= 200;
                        setRocketLauncher = false;
                    }

                    // PAK
                    if (btnPAK.isClicked)
                    {
                        setPAK = true;
                        setMachineGun = false;
                        setRocketLauncher = false;
                    }

                    if (setPAK && current.LeftButton == ButtonState.Pressed && player.Money >= 250 && previous.LeftButton == ButtonState.Released)
                    {
                        // The dearest tower at 250. With 400 starting money, one PAK leaves 150,
                        // exactly the price of one machine gun.
                        towers.Add(new PAK(new Vector2(current.X, current.Y), 0, Content.Load<Texture2D>("PAK"), Content.Load<SoundEffect>("PAK_Shoot"), 20, 150, 150));
                        setTower.Play();
                        player.Money -= 250;
                        setPAK = false;
                    }

                    // Update buttons
                    btnMachineGun.Update(current);
                    btnRocketLauncher.Update(current);
                    btnPAK.Update(current);
                    btnPause.Update(current);
                    btnHome.Update(current);

                    // Shooting and shooting while moving and only on visible enemy and if reloaded
                    // And create projectiles and delete of out of range projectiles
                    foreach (var tower in towers)
                    {
                        // Sets tower.NearestEnemy from the current wave; every read of
                        // NearestEnemy below, for aiming, bullet steering and damage, uses what
                        // this call chose.
                        tower.GetNearestEnemy(wave);
                        // Only an enemy closer than the tower's range is aimed at or fired on;
                        // otherwise the tower keeps its last rotation.
                        if (Vector2.Distance(tower.NearestEnemy.Position, tower.Position) < tower.Range)
                            
                        {
                            if (tower.NearestEnemy.isVisible)
                            {
                                // Atan2 gives the angle from tower to enemy, with 0 pointing
                                // right. Adding a quarter turn gives rotation 0 for an enemy
                                // straight above and pi/2 for one straight to the right.
                                tower.Rotation = (float) Math.Atan2(tower.NearestEnemy.Position.Y - tower.Position.Y,
                                                     tower.NearestEnemy.Position.X - tower.Position.X) +
                                                 ((float) Math.PI/2);

                                // Time counts seconds since the last shot and keeps growing while
                                // nothing is in range. So a tower fires as soon as a target
                                // appears, and after that only once more than a second has passed.
                                if (tower.Time > 1)
                                {
                                    tower.Time = 0;
                                    if (tower is MachineGun)
                                    {
                                        // Each bullet starts at the tower, moves at 175 pixels per
                                        // second and is tagged with its tower, which later steers
                                        // it and deals its damage.
                                        bullets.Add(new Bullet(
                                            Content.Load<Texture2D>("Machine_Gun_Projectile"),
                                            tower.Position, 175f) { Tower = tower });
                                        tower.Shoot.Play();
                                    }
                                    else if (tower is RocketLauncher)
                                    {
                                        bullets.Add(new Bullet(
                                            Content.Load<Texture2D>("Rocket_Launcher_Projectile"),
                                            tower.Position, 175f) { Tower = tower });
                                        tower.Shoot.Play();
                                    }
                                    else if (tower is PAK)
                                    {
                                        bullets.Add(new Bullet(
                                            Content.Load<Texture2D>("PAK_Projectile"),
                                            tower.Position, 175f) { Tower = tower });
                                        tower.Shoot.Play();
                                    }
                                }
                            }
                        }

                        // Bullet logic
                        // Each tower moves only the bullets it fired, with or without a target in
                        // range, so every bullet moves and ages once per frame.
                        foreach (var bullet in bullets.Where(b => b.Tower == tower))
                        {
                            // A bullet is hidden once it has lived more than a second, which
                            // limits its travel to about 175 pixels. It still moves this frame but
                            // can no longer hit, and the removal loop drops it.
                            if (bullet.TimeToLife > 1)
                                bullet.isVisible = false;

                            // Bullets home in on the tower's current nearest enemy, which can
                            // change between frames, so a bullet may turn toward a different enemy
                            // from the one it was fired at.
                            var dir = Vector2.Normalize(tower.NearestEnemy.Position - bullet.Position);

                            // Advances by speed times frame seconds; at 60 frames per second a
                            // bullet at speed 175 moves about 2.9 pixels per frame.
                            bullet.Position += dir*(float) gameTime.ElapsedGameTime.TotalSeconds*bullet.Speed;
                            bullet.Rotation = (float) Math.Atan2(tower.NearestEnemy.Position.Y - bullet.Position.Y,
                                                  tower.NearestEnemy.Position.X - bullet.Position.X) +
                                              ((float) Math.PI/2);

                            // Anything within 16 pixels of the target counts as a hit. Damage
                            // comes from the firing tower, and hiding the bullet lets each bullet
                            // hit only once.
                            if (Vector2.Distance(bullet.Position, tower.NearestEnemy.Position) < 16 && bullet.isVisible)
                            {
                                tower.NearestEnemy.Health -= tower.Damage;
                                bullet.isVisible = false;
                            }

                            // Aging after the hit test means the lifetime check at the top of the
                            // next frame sees this frame's time.
                            bullet.TimeToLife += (float) gameTime.ElapsedGameTime.TotalSeconds;
                        }
                        // Reload time advances once per tower per frame, after the firing check.
                        tower.Time += (float) gameTime.ElapsedGameTime.TotalSeconds;
                    }

                    // Enemy movement
                    foreach (var enemy in wave)
                    {
                        // Count indexes the waypoint the enemy is heading for, and movement stops
                        // at the last index, 46. Enemies pass x 1280 on the way from (1260,445) to
                        // (1340,445), so they are removed before that.
                        if (enemy.Count < pathEasy.Length - 1) //path length
                        {
                            var heading = Vector2.Normalize(pathEasy[enemy.Count] - enemy.Position);
                            enemy.Position += heading*(float) gameTime.ElapsedGameTime.TotalSeconds*enemy.Speed;
                            // Lerp turns the rotation part of the way toward the heading each
                            // frame. The part is four times the frame seconds, about 0.067 at 60
                            // frames per second, so each turn is spread over many frames.
                            enemy.Rotation = MathHelper.Lerp(enemy.Rotation,
                                ((float) Math.Atan2(heading.Y, heading.X) + ((float)Math.PI / 2)),
                                (float)gameTime.ElapsedGameTime.TotalSeconds * 4);
                        }

                        // A waypoint counts as reached within 15 pixels, so enemies cut corners
                        // slightly rather than landing exactly on each point.
                        if (Vector2.Distance(enemy.Position, pathEasy[enemy.Count]) <= 15 && enemy.Count < pathEasy.Length - 1)
                        {
                            enemy.Count++;
                        }

                        // If enemy on the end of path
                        if (enemy.Position.X > GraphicsDevice.Viewport.Width - 110)
                        {
                            // The edge test uses viewport width minus 110, which is 1280: the end
                            // of the play area before the sidebar. Hiding the enemy charges its
                            // damage only once, and the removal loop then drops it.
                            if (enemy.isVisible)
                            {
                                player.Health -= enemy.Damage;
                                enemy.isVisible = false;
                            }
                        }

                        // If enemy is dead
                        if (enemy.Health <= 0)
                        {
                            // Reward and death sound come only while the enemy is still visible,
                            // so an enemy that reached the end earlier in this same iteration
                            // gives no reward.
                            if (enemy.isVisible)
                            {
                                player.Money += enemy.Reward;
                                enemy.DeathSound.Play();
                            }
                            enemy.isVisible = false;
                        }
                    }

                    // If player is dead
                    if (player.Health <= 0)
                    {
                        // Checked before the removal and wave steps, but the rest of this branch
                        // still runs this frame; Lose takes over from the next Update.
                        lose.Play();
                        CurrentGameState = GameState.Lose;
                    }

                    // Kill all the enemys and projectiles, counting down so a removal moves none
                    // that are still to be checked
                    for (var i = wave.Count - 1; i >= 0; i--)
                    {
                        if (!wave[i].isVisible)
                        {
                            wave.Remove(wave[i]);
                        }
                    }

                    for (var i = bullets.Count - 1; i >= 0; i--)
                    {
                        if (!bullets[i].isVisible)
                        {
                            bullets.Remove(bullets[i]);
                        }
                    }

                    // if whole enemy wave is dead 
                    if (wave.Count <= 0)
                    {
                        // Entering a level with the empty wave left by Reset makes this fire on
                        // the first frame: Wave goes from 0 to 1 and two enemies are created.
                        // Clearing wave 5 creates wave 6 with 12 enemies.
                        player.Wave++;
                        wave = CreateWave(player.Wave*2);
                        // Bullets still in flight are dropped, so none of them move on into the
                        // new wave.
                        bullets.Clear(); // also clear bullets :O
                    }
                    // wave won
                    if (player.Wave > 50)
                    {
                        // Wave only goes above 50 once wave 50 has been cleared and wave 51 was
                        // just created, and the state switches to Win on that same frame.
                        win.Play();
                        CurrentGameState = GameState.Win;
                    }

                    break;
                // Runs the same loop as the easy level, with these differences: there is no PAK
                // purchase, a path point can be bought, enemies follow pathSpecial, out-of-range
                // bullets are hidden, and the win comes after wave 30.
                case GameState.LevelSpecial:
                    // Stop mediaplayer
                    MediaPlayer.Stop();

                    if (btnHome.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        MediaPlayer.Play(mainMenuSound);
                        CurrentGameState = GameState.MainMenu;
                        btnHome.isClicked = false;
                    }

                    if (btnPause.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        PreviousGameState = GameState.LevelSpecial;
                        CurrentGameState = GameState.Pause;
                        btnPause.isClicked = false;
                    }

                    // Towers setup
                    // MachineGun
                    if (btnMachineGun.isClicked)
                    {
                        // Only the two tower flags are handled here, since this screen has no PAK
                        // button.
                        setMachineGun = true;
                        setRocketLauncher = false;
                    }
                    if (setMachineGun && current.LeftButton == ButtonState.Pressed && player.Money >= 150 && previous.LeftButton == ButtonState.Released)
                    {
                        towers.Add(new MachineGun(new Vector2(current.X, current.Y), 0, Content.Load<Texture2D>("Machine_Gun"), Content.Load<SoundEffect>("Machine_Gun_Shoot"), 10, 100, 150));
                        setTower.Play();
                        player.Money -= 150;
                        setMachineGun = false;
                    }

                    // RocketLauncher
                    if (btnRocketLauncher.isClicked)
                    {
                        setRocketLauncher = true;
                        setMachineGun = false;
                    }

                    if (setRocketLauncher && current.LeftButton == ButtonState.Pressed && player.Money >= 200 && previous.LeftButton == ButtonState.Released)
                    {
                        towers.Add(new RocketLauncher(new Vector2(current.X, current.Y), 0, Content.Load<Texture2D>("Rocket_Launcher"), Content.Load<SoundEffect>("Rocket_Launcher_Shoot"), 15, 200, 150));
                        setTower.Play();
                        player.Money -= 200;
                        setRocketLauncher = false;
                    }

                    // random path
                    if (btnPathSpecial.isClicked && previous.LeftButton == ButtonState.Released && player.Money >= 100 && count < 1280)
                    {
                        // Buys a waypoint for 100 money. count starts at 100 and grows by 150 per
                        // purchase, so points land at x 100, 250 and so on up to 1150, and the
                        // count < 1280 test allows eight purchases per game.
                        RndPath();
                        setTower.Play();
                        player.Money -= 100;
                        btnPathSpecial.isClicked = false;
                    }

                    // Update buttons
                    btnMachineGun.Update(current);
                    btnRocketLauncher.Update(current);
                    // The path button takes the PAK slot, so the PAK button is neither updated nor
                    // drawn in this level.
                    btnPathSpecial.Update(current);
                    btnPause.Update(current);
                    btnHome.Update(current);

                    // Shooting and shooting while moving and only on visible enemy and if reloaded
                    // And create projectiles and delete of out of range projectiles
                    foreach (var tower in towers)
                    {
                        tower.GetNearestEnemy(wave);
                        if (Vector2.Distance(tower.NearestEnemy.Position, tower.Position) < tower.Range)

                        {
                            if (tower.NearestEnemy.isVisible)
                            {
                                tower.Rotation = (float)Math.Atan2(tower.NearestEnemy.Position.Y - tower.Position.Y,
                                                     tower.NearestEnemy.Position.X - tower.Position.X) +
                                                 ((float)Math.PI / 2);

                                if (tower.Time > 1)
                                {
                                    tower.Time = 0;
                                    if (tower is MachineGun)
                                    {
                                        bullets.Add(new Bullet(
                                            Content.Load<Texture2D>("Machine_Gun_Projectile"),
                                            tower.Position, 175f) { Tower = tower });
                                        tower.Shoot.Play();
                                    }
                                    else if (tower is RocketLauncher)
                                    {
                                        bullets.Add(new Bullet(
                                            Content.Load<Texture2D>("Rocket_Launcher_Projectile"),
                                            tower.Position, 175f) { Tower = tower });
                                        tower.Shoot.Play();
                                    }
                                    else if (tower is PAK)
                                    {
                                        bullets.Add(new Bullet(
                                            Content.Load<Texture2D>("PAK_Projectile"),
                                            tower.Position, 175f) { Tower = tower });
                                        tower.Shoot.Play();
                                    }
                                }
                            }
                        }

                        // Bullet logic
                        // Each tower moves only the bullets it fired, with or without a target in
                        // range, so every bullet moves and ages once per frame.
                        foreach (var bullet in bullets.Where(b => b.Tower == tower))
                        {
                            if (bullet.TimeToLife > 1)
                                bullet.isVisible = false;

                            var dir = Vector2.Normalize(tower.NearestEnemy.Position - bullet.Position);

                            bullet.Position += dir * (float)gameTime.ElapsedGameTime.TotalSeconds * bullet.Speed;
                            bullet.Rotation = (float)Math.Atan2(tower.NearestEnemy.Position.Y - bullet.Position.Y,
                                                  tower.NearestEnemy.Position.X - bullet.Position.X) +
                                              ((float)Math.PI / 2);

                            if (Vector2.Distance(bullet.Position, tower.NearestEnemy.Position) < 16 && bullet.isVisible)
                            {
                                tower.NearestEnemy.Health -= tower.Damage;
                                bullet.isVisible = false;
                            }

                            // Unlike in the easy level, a bullet here is also hidden once its
                            // target is farther from it than the tower's range.
                            if (Vector2.Distance(bullet.Position, tower.NearestEnemy.Position) > tower.Range && bullet.isVisible)
                            {
                                bullet.isVisible = false;    
                            }

                            bullet.TimeToLife += (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }
                        tower.Time += (float)gameTime.ElapsedGameTime.TotalSeconds;
                    }

                    // Enemy movement
                    foreach (var enemy in wave)
                    {
                        // Count never goes past pathSpecial.Count - 1, which is at most 10 after
                        // eight purchases and below the 46 compared here. So enemies here always
                        // keep steering toward their current special waypoint.
                        if (enemy.Count < pathEasy.Length - 1) //path length
                        {
                            // Count indexes the current list, so buying a point changes where
                            // enemies already on the path head next. After the first purchase, an
                            // enemy aiming at index 1, (1240,415), turns toward the new point at x
                            // 100.
                            var heading = Vector2.Normalize(pathSpecial[enemy.Count] - enemy.Position);
                            enemy.Position += heading * (float)gameTime.ElapsedGameTime.TotalSeconds * enemy.Speed;
                            enemy.Rotation = MathHelper.Lerp(enemy.Rotation,
                                ((float)Math.Atan2(heading.Y, heading.X) + ((float)Math.PI / 2)),
                                (float)gameTime.ElapsedGameTime.TotalSeconds * 4);
                        }

                        if (Vector2.Distance(enemy.Position, pathSpecial[enemy.Count]) <= 15 && enemy.Count < pathSpecial.Count - 1)
                        {
                            enemy.Count++;
                        }

                        // If enemy on the end of path
                        if (enemy.Position.X > GraphicsDevice.Viewport.Width - 110)
                        {
                            // Both special end points lie past x 1280, so enemies leak on the
                            // final stretch, as in the easy level.
                            if (enemy.isVisible)
                            {
                                player.Health -= enemy.Damage;
                                enemy.isVisible = false;
                            }
                        }

                        // If enemy is dead
                        if (enemy.Health <= 0)
                        {
                            if (enemy.isVisible)
                            {
                                player.Money += enemy.Reward;
                                enemy.DeathSound.Play();
                            }
                            enemy.isVisible = false;
                        }
                    }

                    // If player is dead
                    if (player.Health <= 0)
                    {
                        lose.Play();
                        CurrentGameState = GameState.Lose;
                    }

                    // Kill all the enemys and projectiles, counting down so a removal moves none
                    // that are still to be checked
                    for (var i = wave.Count - 1; i >= 0; i--)
                    {
                        if (!wave[i].isVisible)
                        {
                            wave.Remove(wave[i]);
                        }
                    }

                    for (var i = bullets.Count - 1; i >= 0; i--)
                    {
                        if (!bullets[i].isVisible)
                        {
                            bullets.Remove(bullets[i]);
                        }
                    }

                    // if whole enemy wave is dead 
                    if (wave.Count <= 0)
                    {
                        player.Wave++;
                        wave = CreateWave(player.Wave * 2);
                        bullets.Clear(); // also clear bullets :O
                    }
                    // wave won
                    if (player.Wave > 30)
                    {
                        // The special level is won once wave 30 is cleared; the sidebar shows the
                        // count out of 30.
                        win.Play();
                        CurrentGameState = GameState.Win;
                    }

                    break;

                // Win and Lose stop all level updates; only the exit button works, and it restarts
                // the menu song and resets before going back.
                case GameState.Win:

                    if (btnExitWin.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        MediaPlayer.Play(mainMenuSound);
                        // Reset runs here and again on each main menu frame. Health and money keep
                        // their final values until the next level choice sets them.
                        Reset();
                        CurrentGameState = GameState.MainMenu;
                        btnExitWin.isClicked = false;
                    }

                    btnExitWin.Update(current);

                    break;

                case GameState.Lose:

                    if (btnExitLose.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        MediaPlayer.Play(mainMenuSound);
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
                        // Returns to the paused level with every list untouched, so play continues
                        // where it stopped. Music stays off, since nothing in the Pause branch
                        // starts it.
                        CurrentGameState = PreviousGameState;
                        btnResume.isClicked = false;
                    }

                    if (btnExitPause.isClicked && previous.LeftButton == ButtonState.Released)
                    {
                        MediaPlayer.Play(mainMenuSound);
                        // Leaving from pause throws the level away just as leaving from Win or
                        // Lose does.
                        Reset();
                        CurrentGameState = GameState.MainMenu;
                        btnExitPause.isClicked = false;
                    }

                    btnResume.Update(current);
                    btnExitPause.Update(current);

                    break;
                    
            }


            // Lets the base Game update any registered components after the state branch.
            base.Update(gameTime);
        }

        

        /// <summary>
        /// Returns the shared level state to its start: wave 0, empty wave, tower and bullet lists,
        /// no pending placement, the three-point special path and a first purchase x of 100. Health
        /// and money are left for the level choice to set.
        /// </summary>
        private void Reset()
        {
            player.Wave = 0;
            wave.Clear();
            towers.Clear();
            bullets.Clear();
            setMachineGun = false;
            setRocketLauncher = false;
            setPAK = false;
            pathSpecial = new List<Vector2>()
            {
                new Vector2(10,415), new Vector2(1240,415), new Vector2(1360,415)
            };
            count = 100f;
        }

        /// <summary>
        /// Adds one waypoint at x count with a y from Next(100, 600), which returns 100 to 599. It
        /// then moves count 150 to the right, so bought points always run from left to right.
        /// </summary>
        private void RndPath()
        {
            // Add a random path
            var rnd = new Random();
            AddSpecialPath(new Vector2(count, rnd.Next(100, 600)));
            count += 150;
        }

        /// <summary>
        /// Keeps the two end points last by removing them, appending newCP and adding them back.
        /// From the default list, buying (100,300) gives (10,415), (100,300), (1240,425),
        /// (1360,425); the re-added end points sit at y 425, ten pixels below the defaults.
        /// </summary>
        private void AddSpecialPath(Vector2 newCP)
        {
            // Remove deletes the first entry equal to the value given. Every point in this list
            // has a different x, so that entry is the last one itself.
            pathSpecial.Remove(pathSpecial[pathSpecial.Count - 1]); //remove end of path
            pathSpecial.Remove(pathSpecial[pathSpecial.Count - 1]); //remove point before end of path

            pathSpecial.Add(newCP);
            pathSpecial.Add(new Vector2(1240, 425));
            pathSpecial.Add(new Vector2(1360, 425));
        }
        
        /// <summary>
        /// Draws the screen for the current state. Pause, Win and Lose show only their panel and
        /// buttons, not the level behind them.
        /// </summary>
        protected override void Draw(GameTime gameTime)
        {
            // Deferred keeps call order, so each later draw covers earlier ones. NonPremultiplied
            // blends textures whose colour is not pre-multiplied by alpha, and PointClamp samples
            // the nearest texel without blending neighbours or wrapping at edges.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, samplerState: SamplerState.PointClamp);
            
            // Draw Filling
            switch (CurrentGameState)
            {
                case GameState.MainMenu:
                    // ContentManager caches each asset by name, so loading inside Draw returns the
                    // already loaded texture each frame rather than reading the file again.
                    spriteBatch.Draw(Content.Load<Texture2D>("MainMenu_Background"), new Rectangle(0, 0, 1390, 768), Color.White);
                    btnPlay.Draw(spriteBatch);
                    btnCredits.Draw(spriteBatch);
                    btnExit.Draw(spriteBatch);
                    break;

                case GameState.SelectLevel:
                    spriteBatch.Draw(Content.Load<Texture2D>("LevelSelect_Background"), new Rectangle(0, 0, 1390, 768), Color.White);

                    spriteBatch.DrawString(fontInGame30, "Select Level", new Vector2(graphics.GraphicsDevice.Viewport.Width / 2 - 80, 80), Color.Black);
                    btnLevelEasy.Draw(spriteBatch);
                    btnLevelSpecial.Draw(spriteBatch);
                    btnBackLevelSelect.Draw(spriteBatch);

                    break;

                case GameState.LevelEasy:
                    
                    // Draw background
                    spriteBatch.Draw(Content.Load<Texture2D>("Level_Easy_Play"), new Rectangle(0, 0, 1280, 768), Color.White);

                    // Draw towers
                    foreach (var tower in towers)
                    {
                        // Towers are drawn first, so enemies and bullets appear on top of them.
                        tower.Draw(spriteBatch);
                    }

                    // Draw enemies
                    foreach (var enemy in wave)
                    {
                        // Hidden enemies are skipped; Update normally removes them before Draw
                        // runs.
                        if (enemy.isVisible)
                        {
                            enemy.Draw(spriteBatch);
                        }
                    }

                    // Draw projectile
                    foreach (var bullet in bullets)
                    {
                        if (bullet.isVisible)
                        {
                            bullet.Draw(spriteBatch);
                        }
                    }

                    // Draw the right side of the game
                    // Draw cells
                    spriteBatch.Draw(Content.Load<Texture2D>("Heart_Grid"), new Rectangle(1280, 0, 110, 110), Color.White); // Health
                    spriteBatch.Draw(Content.Load<Texture2D>("Dollar_Grid"), new Rectangle(1280, 110, 110, 110), Color.White); // Dollars
                    spriteBatch.DrawString(fontInGame20, $"Wave {player.Wave}/50", new Vector2(25, 125), Color.Black);
                    // Health and money are written over the heart and dollar cells drawn just
                    // above.
                    spriteBatch.DrawString(fontInGame30, player.Health.ToString(), new Vector2(1320, 30), Color.Black);
                    spriteBatch.DrawString(fontInGame30, player.Money.ToString(), new Vector2(1320, 140), Color.Black);

                    // Draw buttons
                    btnMachineGun.Draw(spriteBatch);
                    btnRocketLauncher.Draw(spriteBatch);
                    btnPAK.Draw(spriteBatch);
                    btnPause.Draw(spriteBatch);
                    btnHome.Draw(spriteBatch);
                    break;

                case GameState.LevelSpecial:

                    // Draw background
                    spriteBatch.Draw(Content.Load<Texture2D>("Level_Special_Play"), new Rectangle(0, 0, 1280, 768), Color.White);

                    // Draw towers
                    foreach (var tower in towers)
                    {
                        tower.Draw(spriteBatch);
                    }

                    // Draw enemies
                    foreach (var enemy in wave)
                    {
                        if (enemy.isVisible)
                        {
                            enemy.Draw(spriteBatch);
                        }
                    }

                    // Draw projectile
                    foreach (var bullet in bullets)
                    {
                        if (bullet.isVisible)
                        {
                            bullet.Draw(spriteBatch);
                        }
                    }

                    // Draw the special path
                    for (var i = 0; i < pathSpecial.Count - 1; i++)
                    {
                        // Draws one segment per pair of neighbouring waypoints, so n points give n
                        // - 1 lines; the default three points give two.
                        DrawLine(pathSpecial[i], pathSpecial[i + 1]);
                    }

                    // Draw the right side of the game
                    // Draw cells
                    spriteBatch.Draw(Content.Load<Texture2D>("Heart_Grid"), new Rectangle(1280, 0, 110, 110), Color.White); // Health
                    spriteBatch.Draw(Content.Load<Texture2D>("Dollar_Grid"), new Rectangle(1280, 110, 110, 110), Color.White); // Dollars
                    spriteBatch.DrawString(fontInGame20, $"Wave {player.Wave}/30", new Vector2(25, 125), Color.Black);
                    spriteBatch.DrawString(fontInGame30, player.Health.ToString(), new Vector2(1320, 30), Color.Black);
                    spriteBatch.DrawString(fontInGame30, player.Money.ToString(), new Vector2(1320, 140), Color.Black);

                    // Draw buttons
                    btnMachineGun.Draw(spriteBatch);
                    btnRocketLauncher.Draw(spriteBatch);
                    btnPathSpecial.Draw(spriteBatch);
                    btnPause.Draw(spriteBatch);
                    btnHome.Draw(spriteBatch);
                    break;

                case GameState.Credits:

                    spriteBatch.Draw(Content.Load<Texture2D>("Credits_Background"), new Rectangle(0, 0, 1390, 768), Color.White);
                    spriteBatch.DrawString(fontInGame30, "MultiMediaTechnology - FH Meldatia - MultiMediaProjekt1 - Zenbevik Torberio", new Vector2(160, graphics.GraphicsDevice.Viewport.Height/2), Color.Black);
                    btnBack.Draw(spriteBatch);

                    break;

                case GameState.Pause:

                    // The Pause, Win and Lose panels share a 426 by 710 rectangle at (426, 29).
                    spriteBatch.Draw(Content.Load<Texture2D>("Pause_Background"), new Rectangle(426, 29, 426, 710), Color.White);
                    btnResume.Draw(spriteBatch);
                    btnExitPause.Draw(spriteBatch);

                    break;

                case GameState.Win:

                    spriteBatch.Draw(Content.Load<Texture2D>("Win_Background"), new Rectangle(426, 29, 426, 710), Color.White);
                    btnExitWin.Draw(spriteBatch);

                    break;

                case GameState.Lose:

                    spriteBatch.Draw(Content.Load<Texture2D>("Lose_Background"), new Rectangle(426, 29, 426, 710), Color.White);
                    btnExitLose.Draw(spriteBatch);

                    break;
            }


            
            
            spriteBatch.End();
            base.Draw(gameTime);
        }



        // Draws a Line to given position
        private void DrawLine(Vector2 p1, Vector2 p2)
        {
            // The angle points from p2 toward p1, because the rectangle starts at p2 and is
            // rotated about its top left corner. For p1 (10,415) and p2 (1240,415) the angle is
            // pi, and the 1230 wide, one pixel tall strip runs left from x 1240 to x 10.
            var angle = (float)Math.Atan2(p1.Y - p2.Y, p1.X - p2.X);
            var length = Vector2.Distance(p1, p2);
            // The Line texture is stretched over the rectangle and tinted black; length is cut to
            // whole pixels.
            spriteBatch.Draw(Content.Load<Texture2D>("Line"), new Rectangle((int)p2.X, (int)p2.Y, (int)length, 1), null, Color.Black, angle, Vector2.Zero, SpriteEffects.None, 0);
        }
    }
}
