/*
 * Checks the window-based speed smoothers. Paramter carries a speed window and an acceleration
 * window, and Init must accept it before Step works. Each Step adds a distance and a time, and the
 * speed getters give distance over time across the steps still in the speed window. The
 * acceleration getters give the change in speed against the speed one acceleration window earlier.
 * The XY and XYZ variants take one distance per axis followed by times, and report each axis and
 * the magnitude.
 */
namespace Laser.SmoothLib.SpeedSmooth.Tests
{
    using Xunit;

    public class SpeedSmoothTests
    {
        [Fact]
        public void SpeedSmooth_SmoothsSpeedAndAccelerationOverWindows()
        {
            SpeedSmooth pSmooth = new SpeedSmooth();
            Assert.True(pSmooth.Init(new Paramter(10, 5)));
            Assert.True(pSmooth.Step(10, 5));
            Assert.True(pSmooth.Step(10, 5));
            Assert.True(pSmooth.Step(30, 5));

            // The first step left the 10-long window: 40 over 10.
            Assert.Equal(4.0, pSmooth.GetSpeed(), 9);
            // Against the speed of 2 kept from 5 before.
            Assert.Equal(0.4, pSmooth.GetAcceleration(), 9);
        }

        [Fact]
        public void SpeedSmoothXY_GivesEachAxisAndTheirMagnitude()
        {
            SpeedSmoothXY pSmooth = new SpeedSmoothXY();
            Assert.True(pSmooth.Init(new Paramter(10, 5)));
            // Speeds of 30/10 and 40/10 give the 3-4-5 magnitude; the acceleration of 0.5 is that
            // 5 gained from rest over the 10-long step.
            Assert.True(pSmooth.Step(30, 40, 10, 10));

            Assert.Equal(3.0, pSmooth.GetSpeedX(), 9);
            Assert.Equal(4.0, pSmooth.GetSpeedY(), 9);
            Assert.Equal(5.0, pSmooth.GetSpeedXY(), 9);
            Assert.Equal(0.5, pSmooth.GetAccelerationXY(), 9);
        }

        [Fact]
        public void SpeedSmoothXYZ_GivesTheMagnitudeOfThreeAxes()
        {
            SpeedSmoothXYZ pSmooth = new SpeedSmoothXYZ();
            Assert.True(pSmooth.Init(new Paramter(10, 5)));
            // Axis speeds of 1, 2 and 2 give a magnitude of sqrt(1 + 4 + 4) = 3, and 3 over the
            // 10-long step gives 0.3.
            Assert.True(pSmooth.Step(10, 20, 20, 10, 10, 10));

            Assert.Equal(2.0, pSmooth.GetSpeedZ(), 9);
            Assert.Equal(3.0, pSmooth.GetSpeedXYZ(), 9);
            Assert.Equal(0.3, pSmooth.GetAccelerationXYZ(), 9);
        }

        [Fact]
        public void Init_RefusesBadParametersAndStepWaitsForInit()
        {
            SpeedSmooth pSmooth = new SpeedSmooth();
            Assert.False(pSmooth.Step(1, 1));
            Assert.False(pSmooth.Init(new Paramter(0, 5)));
            Assert.False(pSmooth.Init(new Paramter(10, -1)));
            // A bare ParameterHeader, not a Paramter, is refused as well.
            Assert.False(pSmooth.Init(new ParameterHeader()));
            Assert.False(pSmooth.Step(1, 1));
            Assert.False(new SpeedSmoothXY().Init(new ParameterHeader()));
        }

        [Fact]
        public void Step_DropsOldestStepOnlyWhileTheRestSpansTheWindow()
        {
            SpeedSmooth pSmooth = new SpeedSmooth();
            pSmooth.Init(new Paramter(10, 5));
            pSmooth.Step(4, 4);
            pSmooth.Step(4, 4);
            pSmooth.Step(16, 4);
            // Dropping the first step would leave 8 of 10, so all three stay: 24 over 12.
            Assert.Equal(2.0, pSmooth.GetSpeed(), 9);

            pSmooth.Step(28, 4);
            // Now the first step goes: 48 over 12.
            Assert.Equal(4.0, pSmooth.GetSpeed(), 9);
        }

        [Fact]
        public void Reset_ClearsFiguresButKeepsTheWindows()
        {
            SpeedSmooth pSmooth = new SpeedSmooth();
            pSmooth.Init(new Paramter(10, 5));
            pSmooth.Step(30, 5);
            pSmooth.Step(10, 5);

            Assert.True(pSmooth.Reset());
            Assert.Equal(0.0, pSmooth.GetSpeed());
            Assert.Equal(0.0, pSmooth.GetAcceleration());

            // After Reset only this step counts: 10 over 5.
            Assert.True(pSmooth.Step(10, 5));
            Assert.Equal(2.0, pSmooth.GetSpeed(), 9);
        }

        [Fact]
        public void Step_FailsOnceAQueueHolds999Steps()
        {
            SpeedSmooth pSmooth = new SpeedSmooth();
            pSmooth.Init(new Paramter(10000, 10000));
            // Windows of 10000 keep every 1-long step, so the queue only grows, and the thousandth
            // Step is refused.
            for (int i = 0; i < 999; i++)
            {
                Assert.True(pSmooth.Step(1, 1));
            }
            Assert.False(pSmooth.Step(1, 1));
        }
    }
}
