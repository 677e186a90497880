// Stand-in for CRI ADX2 (CriWare), a sound middleware: cue sheets are read from
// StreamingAssets/<name>.txt, one cue a line, its name and its length in seconds. A player
// "plays" a cue for its length in game time, then ends; nothing is heard. The host reads which
// cue a player plays (Cue) and its AISAC values (GetAisac).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

namespace CriWare
{
    public static class CriAtom
    {
        // The sheets are read on demand, so none is ever still loading.
        public static bool CueSheetsAreLoading => false;

        public static CriAtomExAcb GetAcb(string cueSheetName)
        {
            var cues = new List<CriAtomEx.CueInfo>();
            foreach (string line in File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, cueSheetName + ".txt")))
            {
                string[] parts = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2)
                {
                    cues.Add(new CriAtomEx.CueInfo { name = parts[0], length = float.Parse(parts[1], CultureInfo.InvariantCulture) });
                }
            }
            return new CriAtomExAcb(cues.ToArray());
        }
    }

    public static class CriAtomEx
    {
        public struct CueInfo
        {
            public string name;
            internal float length;
        }
    }

    public class CriAtomExAcb
    {
        private readonly CriAtomEx.CueInfo[] cues;

        internal CriAtomExAcb(CriAtomEx.CueInfo[] cues)
        {
            this.cues = cues;
        }

        public CriAtomEx.CueInfo[] GetCueInfoList() => (CriAtomEx.CueInfo[])cues.Clone();

        internal float Length(string cueName) => cues.First(c => c.name == cueName).length;
    }

    public class CriAtomExPlayer
    {
        public enum Status
        {
            Stop,
            Prep,
            Playing,
            PlayEnd,
            Error
        }

        private readonly Dictionary<string, float> pending = new Dictionary<string, float>();
        private readonly Dictionary<string, float> applied = new Dictionary<string, float>();
        private CriAtomExAcb acb;
        private string cue;
        private bool playing;
        private float endsAt;
        private bool disposed;
        private float volume = 1f;

        /// <summary>The cue started last, while it plays; null otherwise.</summary>
        public string Cue => GetStatus() == Status.Playing ? cue : null;

        public float GetAisac(string controlName) => applied.TryGetValue(controlName, out float v) ? v : 0f;

        public void SetVolume(float volume) => this.volume = volume;

        public void SetCue(CriAtomExAcb acb, string name)
        {
            this.acb = acb;
            cue = name;
        }

        public void Start()
        {
            playing = true;
            endsAt = Time.time + acb.Length(cue);
        }

        public void Stop() => playing = false;

        public Status GetStatus()
        {
            if (disposed)
            {
                return Status.Error;
            }
            if (!playing)
            {
                return Status.Stop;
            }
            return Time.time < endsAt ? Status.Playing : Status.PlayEnd;
        }

        public void SetAisacControl(string controlName, float value) => pending[controlName] = value;

        // The controls set so far take effect.
        public void UpdateAll()
        {
            foreach (var control in pending)
            {
                applied[control.Key] = control.Value;
            }
        }

        public void Dispose()
        {
            playing = false;
            disposed = true;
        }
    }
}
