// Stand-in for Xamarin.Essentials' accelerometer: readings come from the phone stand-in's move command.
using System;
using System.Numerics;

namespace Xamarin.Essentials
{
    public enum SensorSpeed
    {
        Default,
        UI,
        Game,
        Fastest
    }

    public readonly struct AccelerometerData
    {
        public AccelerometerData(float x, float y, float z)
        {
            Acceleration = new Vector3(x, y, z);
        }

        // In g.
        public Vector3 Acceleration { get; }
    }

    public class AccelerometerChangedEventArgs : EventArgs
    {
        public AccelerometerChangedEventArgs(AccelerometerData reading)
        {
            Reading = reading;
        }

        public AccelerometerData Reading { get; }
    }

    public static class Accelerometer
    {
        static bool monitoring;

        public static event EventHandler<AccelerometerChangedEventArgs> ReadingChanged;

        public static void Start(SensorSpeed sensorSpeed)
        {
            monitoring = true;
        }

        // The sensor's side: raises ReadingChanged, as the phone does once Start has been called.
        public static void OnChanged(AccelerometerData reading)
        {
            if (monitoring)
                ReadingChanged?.Invoke(null, new AccelerometerChangedEventArgs(reading));
        }
    }
}
