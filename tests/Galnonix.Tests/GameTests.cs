/*
 * xUnit end-to-end tests that run the Phone program as a separate dotnet process, feed it commands
 * on standard input and compare what it prints (show listings and sound calls) with expected text.
 * Each test makes its own store path with NewStore, so saved properties carry over only between
 * runs that share one, as LaterRun does. Wait commands are real time in the child process, so
 * expected scores and stream ids depend on those delays letting the game's timers fire.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Galnonix.Tests
{
    // Each test plays through MainActivity on the phone stand-in, a fresh process and store file a run.
    public class GameTests
    {
        /// <summary>
        /// An empty label's line: empty or null text prints nothing between the colon and the
        /// colour.
        /// </summary>
        const string Intro = "label:  (#9000FF00)\n";
        const string Instructions =
            "label: 1. Your mobile device is your racquet (#FFFFFFFF)\n" +
            "image: MobileIsRacquet2.png\n" +
            "label: 2. Bounce vertically to earn points (#FFFFFFFF)\n" +
            "image: matka14.png\n" +
            "label: 3. Swipe horizontally to kill insects(flying insect reduces points) (#FFFFFFFF)\n" +
            "image: matka16.png\n" +
            "button: Got It!\n";
        const string Help = "image: Help30gw.png\n";
        /// <summary>
        /// The mosquito level at 70 points, as show prints it once the instructions are gone.
        /// </summary>
        const string Mosquito70 = "image: mosquito.png\nlabel: 70 (#9000FF00)\n" + Help;

        /// <summary>
        /// A new GUID each call, so a test starts with no stored properties unless it reuses the
        /// path.
        /// </summary>
        static string NewStore() => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".properties");

        /// <summary>
        /// All commands are written up front; Program's ReadLine loop ends at end of input, so the
        /// process exits after the last command.
        /// </summary>
        static string Phone(string store, params string[] commands)
        {
            var psi = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true };
            psi.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Phone.dll"));
            psi.ArgumentList.Add(store);
            using Process p = Process.Start(psi);
            foreach (string command in commands)
                p.StandardInput.WriteLine(command);
            // Without closing stdin the child never sees end of input and ReadToEnd blocks
            // forever.
            p.StandardInput.Close();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            // An exception in the child, such as an unparsable move argument, fails the test here
            // instead of through the output.
            Assert.Equal(0, p.ExitCode);
            return output;
        }

        /// <summary>
        /// Strikes(2) gives wait 205, move 0 0 -1, wait 205, move 0 0 -1: each pair is one downward
        /// reading after a pause.
        /// </summary>
        static string[] Strikes(int count) =>
            Enumerable.Repeat(new[] { "wait 205", "move 0 0 -1" }, count).SelectMany(c => c).ToArray();

        [Fact]
        public void FirstRun_ShowsInstructions_GotItStartsMosquitoLevel()
        {
            // Before Got It, show lists the intro, instructions and Help; afterwards only the
            // mosquito level and Help.
            Assert.Equal(Intro + Instructions + Help + Mosquito70,
                Phone(NewStore(), "show", "tap Got It!", "show"));
        }

        [Fact]
        public void Bounce_ScoresOncePerStrike_OnlyBelowThreshold()
        {
            string output = Phone(NewStore(), "tap Got It!", "wait 300", "move 0 0 -1", "move 0 0 -1", "wait 250", "move 0 0 0.5", "show");

            // Two -1 readings in a row give one bounce and one point (70 to 71); the 0.5 reading
            // adds nothing.
            Assert.Equal("sound: play bounce rate 1.34 loop 0 -> stream 1\n" +
                "image: mosquito.png\nlabel: 71 (#9000FF00)\n" + Help, output);
        }

        [Fact]
        public void NoStrike_CostsFivePoints()
        {
            string output = Phone(NewStore(), "tap Got It!", "wait 300", "move 0 0 -1", "wait 4000", "show");

            // A strike with no follow-up in 4 s adds a point, then bounce2stop takes five: 70 + 1
            // - 5 = 66.
            Assert.Equal("sound: play bounce rate 1.34 loop 0 -> stream 1\n" +
                "sound: play bounce2stop rate 1.00 loop 0 -> stream 2\n" +
                "image: mosquito.png\nlabel: 66 (#9000FF00)\n" + Help, output);
        }

        [Fact]
        public void FlyingInsect_DrainsScore_UntilSwiped()
        {
            string output = Phone(NewStore(), "tap Got It!", "move 2 -1 0", "show", "wait 11500", "show",
                "move 2 -1 0", "move 2 -1 0", "move 2 -1 0", "wait 1500", "show");

            // A swipe with no insect flying does nothing.
            Assert.StartsWith(Mosquito70 + "sound: play mosquito rate 1.00 loop -1 -> stream 1\n", output);
            // Everything before the first spark sound happened while the insect flew; the rest is
            // after the swipe.
            string flying = output[..output.IndexOf("sound: play spark")];
            Assert.Contains("sound: play tick", flying);
            // While it flies, the score shows in red somewhere in the 60s.
            Assert.Matches(@"label: 6\d \(#90FF0000\)", flying);

            string swiped = output[flying.Length..];
            Assert.StartsWith("sound: play spark rate 2.00", swiped);
            // The looping mosquito sound (stream 1, loop -1) is stopped before the spark.
            Assert.Contains("sound: stop stream 1\n", flying);
            Assert.DoesNotContain("tick", swiped);
            // After the spark's line, show lists two mosquito images and the score back in green.
            Assert.Matches(@"^[^\n]*\nimage: mosquito.png\nimage: mosquito.png\nlabel: 6\d \(#9000FF00\)\n", swiped);
        }

        [Fact]
        public void LevelWon_StartsFlyLevel_WherePenaltyTakesNothingUnderFive()
        {
            // Got It during the win animation, and Help held while the next level starts, leave
            // strikes unscored until Got It.
            string output = Phone(NewStore(), new[] { "tap Got It!" }.Concat(Strikes(30))
                .Concat(new[] { "tap Help30gw.png", "tap Got It!", "wait 205", "move 0 0 -1", "tap Help30gw.png", "wait 2300", "show",
                    "wait 5000", "move 0 0 -1", "tap Got It!", "show", "move 0 0 0.5", "move 0 0 0.2", "wait 1500", "show" }).ToArray());

            // Stream ids count up from 1, so the win sound being stream 31 means thirty plays came
            // before it.
            Assert.Contains("sound: play win rate 1.00 loop 2 -> stream 31\n", output);
            // On the fly level the bounce plays at rate 0.73 against 1.34 on the mosquito level,
            // and bounce2stop leaves the score at 1, not below zero.
            Assert.EndsWith("label: WIN (#FF00FFFF)\n" + Instructions + Help + "sound: autoresume\n" +
                "image: fly.png\nlabel: 0 (#9000FF00)\n" + Help +
                "sound: play bounce rate 0.73 loop 0 -> stream 32\n" +
                "sound: play bounce2stop rate 1.00 loop 0 -> stream 33\n" +
                "image: fly.png\nlabel: 1 (#9000FF00)\n" + Help, output);
        }

        [Fact]
        public void Help_PausesGame_GotItResumes()
        {
            // The second pause outlasts the first insect's schedule: Got It schedules the next.
            string output = Phone(NewStore(), "tap Got It!", "wait 300", "tap Help30gw.png", "move 0 0 -1", "show",
                "tap Got It!", "wait 300", "move 0 0 -1", "show", "tap Help30gw.png", "wait 10000", "tap Got It!", "wait 20500", "show");

            // Help gives autopause and shows the instructions; the strike during Help scores
            // nothing, so the score stays 70 until Got It resumes.
            Assert.StartsWith("sound: autopause\n" +
                "image: mosquito.png\nlabel: 70 (#9000FF00)\n" + Instructions + Help +
                "sound: autoresume\n" +
                "sound: play bounce rate 1.34 loop 0 -> stream 1\n" +
                "image: mosquito.png\nlabel: 71 (#9000FF00)\n" + Help +
                "sound: autopause\nsound: autoresume\nsound: play mosquito rate 1.00 loop -1", output);
            // The run ends on a red score, that is with an insect flying after the long pause.
            Assert.Matches(@"label: \d+ \(#90FF0000\)\n" + Help + "$", output);
        }

        [Fact]
        public void Help_WhileInsectFlies_GotItResumesScoreDrop()
        {
            string output = Phone(NewStore(), "tap Got It!", "wait 11000", "tap Help30gw.png", "wait 1000", "tap Got It!", "wait 1000");

            // Got It resumes sound, and the insect's tick plays straight after.
            Assert.Contains("sound: autoresume\nsound: play tick", output);
        }

        [Fact]
        public void LaterRun_SkipsInstructionsOnlyAfterGotIt()
        {
            string store = NewStore();
            // A run that taps Got It saves that, so the next run on the same store opens on the
            // mosquito level.
            Phone(store, "tap Got It!");
            Assert.Equal(Mosquito70, Phone(store, "show"));

            store = NewStore();
            Phone(store, "show");
            // A run that only shows saves nothing, so the next one starts on the instructions
            // again, where a strike plays no sound.
            Assert.Equal(Intro + Instructions + Help, Phone(store, "wait 300", "move 0 0 -1", "show"));
        }
    }
}
