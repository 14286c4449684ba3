using BBoost.Models;
using BBoost.Tools;
using System;
using Xamarin.Forms;
using Toolkit;

namespace BBoost.ViewModel
{
    public class VMAudioManager : ViewModelBase
    {
        private double volume;
        IAudioManager manager;
        /// <summary>
        /// If the platform service cannot be resolved, the error is swallowed and manager stays
        /// null. Every member must therefore tolerate a null manager.
        /// </summary>
        public VMAudioManager()
        {
            try
            {
                manager = DependencyService.Get<IAudioManager>(DependencyFetchTarget.GlobalInstance);
            }
            catch{ }
        }
        public VMAudioManager(int stream) : this()
        {
            if (manager != null)
            {
                manager.VolStream = stream;
            }
        }
        public double Volume
        {
            // When there is no platform manager, this falls back to the last value that was set
            // locally.
            get { return manager?.Volume ?? volume; }
            set
            {
                // Values are clamped to 0.001..100, so zero or negative input becomes 0.001, never
                // 0.
                if (value <= 0)
                {
                    value = 0.001;
                }
                else if (value > 100)
                {
                    value = 100;
                }

                if (SetProperty(ref volume, value))
                {
                    if (manager != null)
                    {
                        // A value is pushed to the platform unless it is among the last two values
                        // sent and the device still has it. This keeps repeated updates from
                        // reaching the device, while a volume restored after a mute still does.
                        if (!oldValuesComparer.Contains(value) || manager.Volume != value)
                        {
                            oldValuesComparer.Add(value);
                            manager.Volume = value;
                            OnPropertyChanged();
                        }
                    }
                }
            }
        }
        public int StreamType
        {
            set
            {
                if (manager != null)
                {
                    manager.VolStream = value;
                }
            }
        }
        OldValuesComparer oldValuesComparer = new OldValuesComparer(2);
    }
}
