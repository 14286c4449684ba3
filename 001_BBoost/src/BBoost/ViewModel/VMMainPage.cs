/*
 * Drives three persisted effect sliders and reacts to boost notifications. Each of Volume, Volume2
 * and Volume3 is clamped into 0.001..100 and saved to settings. The value is then forwarded
 * through a scaling setter to the enhancer, equalizer or bass boost view model built in the
 * constructor, and bAlter picks which slider feeds which effect. A static reference to the latest
 * instance lets SetActionVol route notifications that mute, park or restore the music volume and
 * the three sliders.
 */
using BBoost.Tools;
using System;
using Xamarin.Forms;
using Toolkit;


using Accord.Audio;
using Accord.Fuzzy;

namespace BBoost.ViewModel
{
    public class VMMainPage : ViewModelBase
    {
        public VMAudioManager VolAudioManager { get; set; }
        double MusicVolume
        {
            get { return VolAudioManager?.Volume ?? 0; }
            set
            {
                if (VolAudioManager != null)
                {
                    VolAudioManager.Volume = value;
                }
            }
        }
        /// <summary>
        /// -1 marks that nothing is saved, and restores run only for values of 0 or more. Saved
        /// values are kept after a restore, so a later BoostOn reapplies them.
        /// </summary>
        double tempVol = -1;
        double tempAI1 = -1;
        double tempAI2 = -1;
        double tempAI3 = -1;

        VMEqualizer equalizer;
        VMLoudnessEnhancer enhancer;
        VMBassBoost bassBoost;


        /// <summary>
        /// Holds the most recently constructed instance; SetActionVol does nothing until one
        /// exists.
        /// </summary>
        static VMMainPage vmMainPage;
        public static void SetActionVol(BoostStatusEnum BoostStatus)
        {
            vmMainPage?.NotificationVolume(BoostStatus);
        }
        public void NotificationVolume(BoostStatusEnum BoostStatus)
        {
            switch (BoostStatus)
            {
                // The music level is remembered only while it is above 0 and is then muted; the
                // effect sliders are parked at their floor too.
                case BoostStatusEnum.SoundOff:
                    if (MusicVolume > 0)
                    {
                        tempVol = MusicVolume;
                        MusicVolume = 0;
                    }
                    SaveVolAI();
                    break;
                case BoostStatusEnum.BoostOff:
                    SaveVolAI();
                    RestoreMusicVol();
                    break;
                case BoostStatusEnum.BoostOn:
                default:
                    // Each slider is restored only if a value was saved and it differs, which
                    // avoids a redundant setter run and settings write.
                    if (tempAI1 >= 0)
                    {
                        if (Volume != tempAI1)
                        {
                            Volume = tempAI1;
                        }
                    }
                    if (tempAI2 >= 0)
                    {
                        if (Volume2 != tempAI2)
                        {
                            Volume2 = tempAI2;
                        }
                    }
                    if (tempAI3 >= 0)
                    {
                        if (Volume3 != tempAI3)
                        {
                            Volume3 = tempAI3;
                        }
                    }
                    RestoreMusicVol();
                    break;
            }
        }
        void RestoreMusicVol()
        {
            if (tempVol >= 0)
            {
                if (MusicVolume != tempVol)
                {
                    MusicVolume = tempVol;
                }
            }
        }
        void SaveVolAI()
        {
            // Only sliders above the 0.001 floor are saved, so parking an already-parked slider
            // keeps its remembered value.
            if (Volume > 0.001)
            {
                tempAI1 = Volume;
                Volume = 0.001;
            }
            if (Volume2 > 0.001)
            {
                tempAI2 = Volume2;
                Volume2 = 0.001;
            }
            if (Volume3 > 0.001)
            {
                tempAI3 = Volume3;
                Volume3 = 0.001;
            }
        }

        double volume;
        public double Volume
        {
            get { return TakePictTest.Tools.Settings.Sample1; }
            set
            {
                // The clamped value reaches settings before the change check, so settings hold it
                // even when SetProperty reports no change; the getter reads settings, not the
                // field.
                TakePictTest.Tools.Settings.Sample1 = value = CheckValue(value);
                if (SetProperty(ref volume, value))
                {
                    try
                    {
                        TakePictTest.Tools.Settings.Sample1 = volume;
                        AIForwardFourierTransform();

                        // With bAlter false the sliders map Volume to the enhancer, Volume2 to the
                        // equalizer and Volume3 to bass boost; with it true the mapping becomes
                        // equalizer, bass boost and enhancer.
                        if (bAlter)
                        {
                            EqualizerVolume = volume;
                        }
                        else
                        {
                            EnhancerGain = volume;
                        }
                    }
                    catch { }
                }
            }
        }

        double volume2;
        public double Volume2
        {
            get { return TakePictTest.Tools.Settings.Sample2; }
            set
            {
                TakePictTest.Tools.Settings.Sample2 = value = CheckValue(value);
                if (SetProperty(ref volume2, value))
                {
                    try
                    {
                        TakePictTest.Tools.Settings.Sample2 = volume2;
                        AIForwardFourierTransform();
                        if (bAlter)
                        {
                            BassBoostVolume = volume2;
                        }
                        else
                        {
                            EqualizerVolume = volume2;
                        }
                    }
                    catch { }
                }
            }
        }


        double volume3;
        public double Volume3
        {
            get { return TakePictTest.Tools.Settings.Sample3; }
            set
            {
                TakePictTest.Tools.Settings.Sample3 = value = CheckValue(value);
                if (SetProperty(ref volume3, value))
                {
                    try
                    {
                        TakePictTest.Tools.Settings.Sample3 = volume3;
                        AIForwardFourierTransform();
                        if (bAlter)
                        {
                            EnhancerGain = volume3;
                        }
                        else
                        {
                            BassBoostVolume = volume3;
                        }
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Shared clamp: for example -5 gives 0.001, 150 gives 100 and 42 stays 42.
        /// </summary>
        static double CheckValue(double value)
        {
            if (value <= 0)
            {
                value = 0.001;
            }
            else if (value > 100)
            {
                value = 100;
            }
            return value;
        }
        public double EnhancerGain
        {
            set
            {
                // If the enhancer could not be created it is null here and this throws, which the
                // slider setters' catch absorbs.
                enhancer.Gain = value;
            }
        }
        readonly double dEQ = 0.8;
        public double EqualizerVolume
        {
            set
            {
                // Maps 0.001..100 onto 0.2008..80.2, so the equalizer never receives less than
                // 0.2.
                equalizer.Percentage = value * dEQ + 0.2;
            }
        }
        readonly double dBB = 0.8;
        public double BassBoostVolume
        {
            set
            {
                // Scales to 0.0008..80. The floor value 0.0008 passes VMBassBoost's clamp
                // unchanged and is below its 0.001 enable threshold, so a parked slider turns bass
                // boost off.
                bassBoost.Percentage = value * dBB;
            }
        }

        readonly bool bAlter;

        public VMMainPage()
        {
            // Registered before the effects are built, so notifications reach this instance even
            // if an effect constructor throws; any effect after a failing one stays null.
            vmMainPage = this;
            try
            {
                equalizer = new VMEqualizer();
                bassBoost = new VMBassBoost();
                enhancer = new VMLoudnessEnhancer();
            }
            catch { }
        }

        Random rnd = new Random();

        void PrepareAI()
        {
            try
            {
                // fsAmp is assigned first and serves as the marker that preparation has run.
                fsAmp = new FuzzySet("Amplitude",
                    new TrapezoidalFunction(10, 15, TrapezoidalFunction.EdgeType.Right));
                signal = new Signal(1, 1024, 128, SampleFormat.Format128BitComplex);
                complexSignal = ComplexSignal.FromSignal(signal);
            }
            catch { }
        }
        Signal signal;
        ComplexSignal complexSignal;

        FuzzySet fsAmp;
        public bool CanDoFT { get; set; }
        /// <summary>
        /// Runs only when CanDoFT is true and the roll from 0..19 is below 4, so on about 4 in 20
        /// calls; otherwise, or on any exception, it returns 0.
        /// </summary>
        double AIForwardFourierTransform()
        {
            int roll = rnd.Next(20);
            if (CanDoFT && roll < 4)
            {
                try
                {
                    if (fsAmp == null)
                    {
                        PrepareAI();
                    }
                    // Transforms forward, overwrites every sample with the fuzzy set's left limit
                    // cast to byte, transforms back and returns the resulting energy.
                    complexSignal.ForwardFourierTransform();
                    var max = (byte)(fsAmp.LeftLimit);
                    for (int i = 0; i < complexSignal.RawData.Length; i++)
                    {
                        complexSignal.RawData[i] = max;
                    }
                    complexSignal.BackwardFourierTransform();
                    return complexSignal.GetEnergy();
                }
                catch
                {

                }
            }
            return 0;
        }
    }
}
