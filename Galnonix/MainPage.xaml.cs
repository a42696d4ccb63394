/*
 * Runs a motion game on one Xamarin.Forms page. A steady downward strike of the phone adds a point
 * to the level score, and reaching 100 wins the level. A sideways swipe while an insect is flying
 * swats it, stops its score drain and leaves a rotated insect image on the board. Three
 * System.Threading timers, built once in RespondToTimersElapsed, schedule the next insect, drain
 * the score ever faster while it flies, and dock five points when strikes stop. The sensor handler
 * and the timer callbacks share the IsOnActiveGame and IsOnFlyingInsect flags, so pausing only
 * clears a flag. Timer callbacks run off the main thread and pass label updates through
 * Device.BeginInvokeOnMainThread.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Timers;
using Xamarin.Essentials;
using System.Linq;
using System.Collections.Generic;

namespace Galnonix
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Score of the running level: a strike adds one and 100 ends the level, a drain tick takes
        /// one and the no-strike timer five, and neither takes it below zero.
        /// </summary>
        int ThisLevelScore = 99;
        /// <summary>
        /// Changed only by ++ in MoveToNextGameLevel, so the declared order of GameLevels is the
        /// order of play.
        /// </summary>
        GameLevels CurrentLevel;
        const int FONT_SIZE_WIN = 150;
        const int FONT_SIZE_SCORE = 250;
        /// <summary>
        /// While an insect flies, the drain interval falls linearly from this 700 ms to the 50 ms
        /// below over the 5 seconds that follow.
        /// </summary>
        int ScoreDropWhileInsectIsFlyingTimerIntervalStartSlowest = 700;
        int ScoreDropWhileInsectIsFlyingTimerIntervalFastest = 50;
        TimeSpan tsScoreDropWhileInsectIsFlyingTimerIntervalSlowestToFastest = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Down tints the score while an insect flies; Up replaces it after a swat and after the
        /// win animation.
        /// </summary>
        Color ScoreLabelColorUp   = Color.FromHex("#9000ff00");
        Color ScoreLabelColorDown = Color.FromHex("#90ff0000");
        Color WinLabelColor       = Color.Cyan;

        static IAudioPlayer sp;

        int ThisLevelInsectSound;
        /// <summary>
        /// Value returned by sp.Play when the insect starts, kept so a swat can Stop it and the win
        /// animation can Pause it.
        /// </summary>
        int ThisLevelFlyingInsectSoundPlayInst;
        string ThisLevelInsectImageSource;

        System.Threading.Timer NoStrikeTimer;
        System.Threading.Timer StartFlyingInsectTimer;
        System.Threading.Timer ScoreDropWhileInsectIsFlyingTimer;
        /// <summary>
        /// Start time of the current drain; the drain interval is measured from it, and it is reset
        /// when the score bottoms out at zero.
        /// </summary>
        DateTime dtScoreDropWhileInsectIsFlying;

        double AvgAbsX;
        /// <summary>
        /// Values from the previous reading, used to accept a gesture only while its axis is still
        /// falling.
        /// </summary>
        float LastAccZ;
        float LastAccY;

        bool IsInsectsSwipingGame = true;

        /// <summary>
        /// False during instructions, settings and the win animation; timer callbacks that see it
        /// false disarm themselves.
        /// </summary>
        bool IsOnActiveGame;
        /// <summary>
        /// True from the moment the insect timer fires until a swat or a win.
        /// </summary>
        bool IsOnFlyingInsect;
        bool IsFlyingInsectTimerStarted;
        System.Random rnd = new();

        /// <summary>
        /// Z must drop below 0.25 to count as a strike; a Z of -2.3 or lower gives the strongest
        /// strike ratio of 1.
        /// </summary>
        double minacc4strike = .25;
        double maxupacc = -2.3;
        /// <summary>
        /// Base of the rate passed with the strike, which grows by up to 1.3 with strike strength.
        /// </summary>
        float maxrate = 0.7F;

        /// <summary>
        /// Sliding window of the last 20 absolute X readings, whose mean decides whether a swipe is
        /// under way.
        /// </summary>
        Queue<double> qLastNAbsX = new Queue<double>();
        int qLastNAbsXMaxLength = 20;

        DateTime dtLastValidSwipe = DateTime.MinValue;
        DateTime dtLastValidBounce = DateTime.MinValue;
        /// <summary>
        /// Base delay in ms before the no-strike penalty; each strike adds up to 4000 ms more.
        /// </summary>
        int NextNoBounceDueMin = 1000;

        bool IsAfterFullBounceMovement = true;
        double LastStrikeRatio = -1;

        /// <summary>
        /// Times of the last counted swipe and strike; each gesture needs 200 ms since the other
        /// kind, and swipes need 1000 ms between them.
        /// </summary>
        DateTime dLastSwipe = DateTime.Now;
        DateTime dLastBounce = DateTime.Now;
        public MainPage()
        {
            InitializeComponent();

            sp = DependencyService.Get<IAudioPlayer>();

            // On first run the key is stored as false and the instructions stay visible. The game
            // then starts only from GotIt, which stores it as true. On later runs after GotIt the
            // instructions are skipped and the game starts immediately.
            if (!Application.Current.Properties.TryGetValue("bGotIt", out object bGotIt))
            {
                bGotIt = false;
                Application.Current.Properties.Add("bGotIt", bGotIt);
                Application.Current.SavePropertiesAsync();
            }
            else
                if ((bool)bGotIt)
            {
                // Once GotIt has been stored, the game starts straight from the constructor.
                grdInstructions.IsVisible = false;
                PlayGame();
            }

        }

        void Help_Clicked(object sender, EventArgs e)
        {
            // Clearing the flag is enough to stop play: each timer disarms itself the next time it
            // fires, which is why GotIt resumes through ResumeGame.
            IsOnActiveGame = false;
            sp.AutoPause();
            grdInstructions.IsVisible = true;
        }

        void GotIt_Clicked(object sender, EventArgs e)
        {
            grdInstructions.IsVisible = false;
            // Only updates the key the constructor adds when it is missing.
            if (Application.Current.Properties.TryGetValue("bGotIt", out object bGotIt))
            {
                Application.Current.Properties["bGotIt"] = true;
                Application.Current.SavePropertiesAsync();
            }

            // Only at Intro does GotIt start the game from scratch; from any other level it
            // resumes.
            if (CurrentLevel==GameLevels.Intro)
            {
                PlayGame();
                return;
            }

            sp.AutoResume();
            ResumeGame();

        }

        // Makes a paused level active again and rearms what its timers disarmed while it was
        // paused: the score drop of a flying insect, else the next insect. A win animation stays
        // inactive; it starts the next level itself.
        void ResumeGame()
        {
            // Intro and the win states leave the game inactive, so nothing is rearmed for them.
            IsOnActiveGame = CurrentLevel == GameLevels.Mosquito || CurrentLevel == GameLevels.Fly || CurrentLevel == GameLevels.Wasp;
            if (!IsOnActiveGame)
                return;

            // The drain restarts at the 700 ms step, but its start time is not reset, so after a
            // pause longer than 5 s pct is already 1 and every later step is 50 ms.
            if (IsOnFlyingInsect)
                ScoreDropWhileInsectIsFlyingTimer.Change(ScoreDropWhileInsectIsFlyingTimerIntervalStartSlowest, -1);
            else
                StartFlyingInsectTimer.Change(rnd.Next(5000, 20000), -1);  // random new insect in 5-20 seconds; no periodic
        }

        void PlayGame()
        { 
            // The timers must exist before MoveToNextGameLevel, whose level cases call
            // StartFlyingInsectTimer.Change; a second PlayGame call would subscribe a second
            // ReadingChanged handler.
            RespondToTimersElapsed();  // Set responders to timers; Start timers where must
            MoveToNextGameLevel();
            RespondToAccelerationChanges();  // Shake, tilt responses       
        }


        void MoveToNextGameLevel()
        {

            try
            {
                CurrentLevel++;
                switch (CurrentLevel)
                {
                    case GameLevels.Mosquito:

                        // A level that starts while the instructions show, after Help during a win
                        // animation, stays paused until GotIt.
                        IsOnActiveGame = !grdInstructions.IsVisible;
              
                        // Mosquito starts at 70, so 30 strikes win it; Fly and Wasp keep the 0 set
                        // by the win state before them, so they need 100.
                        ThisLevelScore = 70;
                        lblGameThisLevelScore.Text = ThisLevelScore.ToString();  // Finish dropping previous level score
                        ThisLevelInsectImageSource = "mosquito.png";
                        ThisLevelInsectSound = sp.mosquito;

                        // A new level starts with one smashed insect of its own kind on the board,
                        // since the win animation clears the board.
                        AddRndSmashedInsect();  

                        StartFlyingInsectTimer.Change(rnd.Next(8000, 10000), -1);  // random new insect in 8-10 seconds; no periodic

                        break;

                    //************
                    case GameLevels.MosquitoWan:

                        // A win state stops play before the animation; the 0 set here is shown at
                        // animation step 5 and becomes the next level's starting score.
                        IsOnActiveGame = false;
                        IsOnFlyingInsect = false;
                        ThisLevelScore = 0;
                        DoWinAnimation();                        

                        break;
                    //************ 
                    case GameLevels.Fly:

                        IsOnActiveGame = !grdInstructions.IsVisible;
                        lblGameThisLevelScore.Text = ThisLevelScore.ToString();
                        ThisLevelInsectImageSource = "fly.png";
                        ThisLevelInsectSound = sp.fly;

                        AddRndSmashedInsect();

                        StartFlyingInsectTimer.Change(rnd.Next(5000, 20000), -1);  // random new insect in 5-20 seconds; no periodic

                        break;

                    //************ 
                    case GameLevels.FlyWan:

                        IsOnActiveGame = false;
                        IsOnFlyingInsect = false;
                        ThisLevelScore = 0;
                        DoWinAnimation();

                        break;

                    //************ 
                    case GameLevels.Wasp:

                        IsOnActiveGame = !grdInstructions.IsVisible;
                        lblGameThisLevelScore.Text = ThisLevelScore.ToString();
                        ThisLevelInsectImageSource = "wasp.png";
                        ThisLevelInsectSound = sp.wasp;

                        AddRndSmashedInsect();

                        StartFlyingInsectTimer.Change(rnd.Next(5000, 20000), -1);  // random new insect in 5-20 seconds; no periodic
                        break;

                    //************ 
                    case GameLevels.WaspWan:

                        IsOnActiveGame = false;
                        IsOnFlyingInsect = false;
                        ThisLevelScore = 99;     // To trigger close lblGameThisLevelScore animation
                        DoWinAnimation();

                        break;


                    //************
                    case GameLevels.Intro:
                        break;

                    // Any value past the handled ones goes back to Intro, and the recursive call
                    // then steps once, to the value after Intro.
                    default:  // Reset game
                        CurrentLevel = GameLevels.Intro;
                        MoveToNextGameLevel();
                        break;
                }


            }
            catch (Exception ex)
            {
            }

        }
        void DoSingleValScoreDropDown(int SingleValScoreDropDownNextDue)
        {
            Device.StartTimer(TimeSpan.FromMilliseconds(SingleValScoreDropDownNextDue), () =>
            {
                if (!IsOnFlyingInsect || !IsOnActiveGame)
                    return false;

                ThisLevelScore--;
                if (ThisLevelScore <= 0)
                {
                    ThisLevelScore = 0;
                    if (IsOnFlyingInsect)
                        DoSingleValScoreDropDown(SingleValScoreDropDownNextDue);
                    return false;
                }
                lblGameThisLevelScore.Text = ThisLevelScore.ToString();

                sp.Play(sp.tick, 0.4f, 0.4f, 1, 0, 2.0f);
                TimeSpan ts = DateTime.Now.Subtract(dtScoreDropWhileInsectIsFlying);
                double pct = Math.Min(1.0, ts.TotalMilliseconds / tsScoreDropWhileInsectIsFlyingTimerIntervalSlowestToFastest.TotalMilliseconds);
                SingleValScoreDropDownNextDue =
                    (int)(ScoreDropWhileInsectIsFlyingTimerIntervalFastest +
                        (ScoreDropWhileInsectIsFlyingTimerIntervalStartSlowest -
                         ScoreDropWhileInsectIsFlyingTimerIntervalFastest) * (1.0 - pct));
                if (IsOnFlyingInsect)
                    DoSingleValScoreDropDown(SingleValScoreDropDownNextDue);
                return false;
            });

        }
        void DoWinAnimation()
        {
            try
            {
                sp.Play(sp.win, 1.0f, 1.0f, 1, 2);  // Level success sound

                // The insect sound is paused a second later, without blocking the main thread.
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>  // Wait for li'l mosquito to fly away
                {
                    sp.Pause(ThisLevelFlyingInsectSoundPlayInst);
                    return false;
                });

                lblGameThisLevelScore.FontSize = FONT_SIZE_WIN;

                // Stop all previous timer jobs                
                StartFlyingInsectTimer.Change(-1, -1);
                // NoStrikeTimer stays disarmed in the next level until its first strike rearms it.
                NoStrikeTimer.Change(-1, -1);
                ScoreDropWhileInsectIsFlyingTimer.Change(-1, -1);


                // The score shrinks away during the first second, before step 1 shows WIN.
                lblGameThisLevelScore.ScaleTo(0, 1000, Easing.SinInOut);


                // Fires once a second while the lambda returns true: 1 grows WIN, 2 shrinks it to
                // 0.1, 3 grows it, 4 shrinks it to 0, 5 clears the board and grows the score, 6
                // starts the next level, about six seconds in all.
                int animcounter = 0;
                Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                {
                    switch (++animcounter)
                    {
                        case 1:
                        case 3:
                        case 5:
                            if (animcounter == 1)
                            {
                                lblGameThisLevelScore.Text = "WIN";
                                lblGameThisLevelScore.TextColor = WinLabelColor;
                            }

                            if (animcounter == 5)
                            {
                                // Removing every child also drops all the smashed images of the
                                // finished level.
                                grdGame.Children.Clear();  // Blow up all insectss                             
                                lblGameThisLevelScore.FontSize = FONT_SIZE_SCORE;
                                lblGameThisLevelScore.Text = ThisLevelScore.ToString();
                                lblGameThisLevelScore.TextColor = ScoreLabelColorUp;
                            }

                            lblGameThisLevelScore.ScaleTo(1, 1000, Easing.SinIn);
                            return true;

                        case 2:
                        case 4:
                        case 6:
                            if (animcounter == 4)
                            {                                
                                lblGameThisLevelScore.ScaleTo(0, 1000, Easing.SinIn);
                                return true;
                            }

                            if (animcounter == 6)
                            {
                                // The next level starts on the main thread from this Device timer,
                                // with IsOnActiveGame still false until that level case sets it.
                                MoveToNextGameLevel(); // Start next level

                                return false;
                            }

                            lblGameThisLevelScore.ScaleTo(.1, 1000, Easing.SinIn);
                            return true;

                        default:
                            return false;

                    }

                });

            }
            catch (Exception ex) { }
        }

        void RespondToAccelerationChanges()
        {
            try
            {
                // Runs for each reading at the fastest sensor speed; strikes and swipes are told
                // apart by whether X and Y are both steady.
                Accelerometer.ReadingChanged += (s, e) =>
                {
                    if (!IsOnActiveGame)
                        return;

                    float AbsX;
                    float AbsY;

                    AbsX = Math.Abs(e.Reading.Acceleration.X);
                    AbsY = Math.Abs(e.Reading.Acceleration.Y);

                    // Maintain pool of X readings
                    if (qLastNAbsX.Count >= qLastNAbsXMaxLength)                                         
                        qLastNAbsX.Dequeue();                             
                    qLastNAbsX.Enqueue(AbsX);
                    // The mean covers only the readings held so far, so after the first reading it
                    // equals that reading.
                    AvgAbsX = qLastNAbsX.Sum() / qLastNAbsX.Count;

                    bool IsStableXY = AbsX < 0.4 && AbsY < 0.4;


                    if (IsStableXY)  // Strike
                    {
                        // A strike needs Z below 0.25 and no higher than the previous Z, at least
                        // 200 ms after the last strike and the last swipe.
                        if (e.Reading.Acceleration.Z < minacc4strike && LastAccZ >= e.Reading.Acceleration.Z)                            
                            if (DateTime.Now.Subtract(dLastBounce).TotalMilliseconds > 200)
                                if (DateTime.Now.Subtract(dLastSwipe).TotalMilliseconds > 200)
                                {
                                    dLastBounce = DateTime.Now;
                                    // Maps Z onto 0 to 1 for strength: Z = -1.025 gives 1 - (1.275
                                    // / 2.55) = 0.5, and any Z of -2.3 or lower gives 1.
                                    LastStrikeRatio = 1.0 - Math.Max((e.Reading.Acceleration.Z - maxupacc) / (minacc4strike - maxupacc), 0);                                    
                                    // With the ratio in 0 to 1, the rate runs from 0.7 up to 2.0;
                                    // a ratio of 0.5 gives 1.35.
                                    var rate = maxrate + LastStrikeRatio * 1.3;
                                    sp.Play(sp.bounce, 1.0f, 1.0f, 1, 0, (float)rate);

                                    ThisLevelScore++;
                                    // Reaching 100 wins at once; the return also skips the label
                                    // update and the LastAccZ and LastAccY update for this
                                    // reading.
                                    if (ThisLevelScore >= 100)
                                    {
                                        MoveToNextGameLevel();
                                        return;
                                    }

                                    lblGameThisLevelScore.Text = ThisLevelScore.ToString();

                                    try
                                    {
                                        // The penalty wait grows with strike strength: a ratio of
                                        // 0.5 gives 1000 + 2000 = 3000 ms before NoStrikeTimer
                                        // docks points.
                                        int newNextNoBounceDueMin = NextNoBounceDueMin + (int)(LastStrikeRatio * 4000);
                                        NoStrikeTimer.Change(newNextNoBounceDueMin, -1);
                                    }
                                    catch (Exception ex) { }
                                }
                    }      
                    else  // Strong movement
                        if (AvgAbsX > 0.75)  // Horizontal stroke
                            if (e.Reading.Acceleration.Y < -0.6 && LastAccY >= e.Reading.Acceleration.Y)
                                if (DateTime.Now.Subtract(dLastSwipe).TotalMilliseconds > 1000)
                                    if (DateTime.Now.Subtract(dLastBounce).TotalMilliseconds > 200)
                                        if (IsOnFlyingInsect)
                                        {
                                            dLastSwipe = DateTime.Now;
                                            sp.Stop(ThisLevelFlyingInsectSoundPlayInst);  // Stop insect flying sound
                                            sp.Play(sp.spark, 1.0f, 1.0f, 1, 0, 2.0f);    // Swipe sound   

                                            // The flag is cleared before the timer is disarmed, so
                                            // a drain tick already running disarms itself at its
                                            // final check.
                                            IsOnFlyingInsect = false;

                                            ScoreDropWhileInsectIsFlyingTimer.Change(-1, -1);  // Stop dropping score                                            
                                            StartFlyingInsectTimer.Change(rnd.Next(5000, 20000), -1);  // random new insect in 5-20 seconds; no periodic

                                            AddRndSmashedInsect();
                                            lblGameThisLevelScore.TextColor = ScoreLabelColorUp;
                                        }

                    // Kept for every active reading that gets this far, so the next reading can
                    // tell whether Z or Y is still falling.
                    LastAccZ = e.Reading.Acceleration.Z;
                    LastAccY = e.Reading.Acceleration.Y;
                };

                Accelerometer.Start(SensorSpeed.Fastest);
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        void RespondToTimersElapsed()
        {

            // One-shot timer armed only by a strike, so each gap between strikes costs at most one
            // penalty.
            NoStrikeTimer = new System.Threading.Timer((s) =>  // Bounce in lower area (no strike)
            {
                try
                {
                    if (!IsOnActiveGame)
                    {
                        NoStrikeTimer.Change(-1, -1);
                        return;
                    }


                    // Below 5 points the score is left as it is, but sp.Play is still called.
                    if (ThisLevelScore >= 5)
                    {
                        ThisLevelScore -= 5;
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            lblGameThisLevelScore.Text = ThisLevelScore.ToString();
                        });

                    }

                    sp.Play(sp.bounce2stop, 1.0f, 1.0f, 1, 0);

                }
                catch (Exception ex)
                {
                }

            }
, null, -1, -1);



            StartFlyingInsectTimer = new System.Threading.Timer((s) =>  // Time to fly new insect
            {
                try
                {
                    // A fire that finds an insect already flying or the game paused is dropped
                    // without rescheduling; ResumeGame or a swat arms it again.
                    if (IsOnFlyingInsect || !IsOnActiveGame)
                    {
                        StartFlyingInsectTimer.Change(-1, -1);
                        return;
                    }


                    IsOnFlyingInsect = true;
                    ThisLevelFlyingInsectSoundPlayInst = sp.Play(ThisLevelInsectSound, 0.3f, 0.3f, 1, -1);

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        lblGameThisLevelScore.TextColor = ScoreLabelColorDown;
                    });

                    dtScoreDropWhileInsectIsFlying = System.DateTime.Now;
                    // The first drain tick comes after 700 ms; each later tick reschedules itself.
                    ScoreDropWhileInsectIsFlyingTimer.Change(ScoreDropWhileInsectIsFlyingTimerIntervalStartSlowest, -1);

                }
                catch (Exception ex)
                {
                }

            }
, null, -1, -1);

            ScoreDropWhileInsectIsFlyingTimer = new System.Threading.Timer((s1) => // Drop score due wasting time
            {
                try
                {
                    // The point is taken before the flags are checked, so a tick that fires just
                    // after a swat or pause still costs one point.
                    ThisLevelScore--;
                    if (ThisLevelScore <= 0)
                    {
                        // At zero the score stays at 0 and the drain restarts from its slowest
                        // step for as long as the insect flies.
                        ThisLevelScore = 0;
                        dtScoreDropWhileInsectIsFlying = System.DateTime.Now;
                        ScoreDropWhileInsectIsFlyingTimer.Change(ScoreDropWhileInsectIsFlyingTimerIntervalStartSlowest, -1);

                        Device.BeginInvokeOnMainThread(() =>
                        {
                            lblGameThisLevelScore.Text = ThisLevelScore.ToString();
                        });

                        return;
                    }

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        lblGameThisLevelScore.Text = ThisLevelScore.ToString();
                    });


                    TimeSpan ts = DateTime.Now.Subtract(dtScoreDropWhileInsectIsFlying);

                    // At 2.5 s into the drain pct is 0.5, so the next tick is due in 50 + 650 ×
                    // 0.5 = 375 ms; from 5 s on it is 50 ms.
                    double pct = Math.Min(1.0, ts.TotalMilliseconds / tsScoreDropWhileInsectIsFlyingTimerIntervalSlowestToFastest.TotalMilliseconds);

                    int ScoreDropWhileInsectIsFlyingNextDue =
                        (int)(ScoreDropWhileInsectIsFlyingTimerIntervalFastest +
                            (ScoreDropWhileInsectIsFlyingTimerIntervalStartSlowest -
                             ScoreDropWhileInsectIsFlyingTimerIntervalFastest) * (1.0 - pct));

                    ScoreDropWhileInsectIsFlyingTimer.Change(ScoreDropWhileInsectIsFlyingNextDue, -1);

                    sp.Play(sp.tick, 0.4f, 0.4f, 1, 0, 2.0f);
                    // Checked after rearming, so a swat or win that happened during this tick
                    // cancels the tick just armed.
                    if (!IsOnFlyingInsect || !IsOnActiveGame)  // In case answer WON while sound DW
                        ScoreDropWhileInsectIsFlyingTimer.Change(-1, -1);

                }
                catch (Exception ex)
                {
                }

            }
, null, -1, -1);

        }


        void AddRndSmashedInsect()
        {
            int Wh = 70;
            // Subtracting the 70 px width keeps each image's random offset inside the screen, with
            // a random rotation of 0 to 359 degrees.
            int RndTranslationX = rnd.Next(App.ScreenWidthXf - Wh);
            int RndTranslationY = rnd.Next(App.ScreenHeightXf - Wh);


            Image imgSmashed = new Image
            {
                Source = ThisLevelInsectImageSource,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = Wh,
                TranslationX = RndTranslationX,
                TranslationY = RndTranslationY,
                Rotation = rnd.Next(360)

            };

            // Images only pile up on grdGame until the win animation clears it.
            grdGame.Children.Add(imgSmashed);
        }

        void SettingsOrClose_Clicked(object sender, EventArgs e)
        {
            // Each click flips all three panels together, so settings and the game board swap
            // places.
            grdSettings.IsVisible = !grdSettings.IsVisible;
            grdGame.IsVisible = !grdGame.IsVisible;
            grdGameControls.IsVisible = !grdGameControls.IsVisible;

            // Opening settings only clears the flag; closing goes through ResumeGame so timers
            // that disarmed themselves meanwhile are armed again.
            if (grdSettings.IsVisible)
                IsOnActiveGame = false;
            else
                ResumeGame();

        }


        void swchGameType_Toggled(object sender, ToggledEventArgs e)
        {
        }

    }
}
