// Stand-in for the Anti-Cheat Toolkit plug-in (CodeStage.AntiCheat), which can't be had here: the obscured
// types hold plain values, and ObscuredPrefs keeps its values in PlayerPrefs.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt
    {
        [SerializeField] int value;
        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
        public static implicit operator int(ObscuredInt value) { return value.value; }
        public static ObscuredInt operator ++(ObscuredInt input) { return input.value + 1; }
        public static ObscuredInt operator --(ObscuredInt input) { return input.value - 1; }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public struct ObscuredFloat
    {
        [SerializeField] float value;
        public static implicit operator ObscuredFloat(float value) { return new ObscuredFloat { value = value }; }
        public static implicit operator float(ObscuredFloat value) { return value.value; }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public struct ObscuredDouble
    {
        [SerializeField] double value;
        public static implicit operator ObscuredDouble(double value) { return new ObscuredDouble { value = value }; }
        public static implicit operator double(ObscuredDouble value) { return value.value; }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public struct ObscuredBool
    {
        [SerializeField] bool value;
        public static implicit operator ObscuredBool(bool value) { return new ObscuredBool { value = value }; }
        public static implicit operator bool(ObscuredBool value) { return value.value; }
        public override string ToString() { return value.ToString(); }
    }

    public static class ObscuredPrefs
    {
        /// <summary>
        /// Keys and values go to PlayerPrefs as given here, while the plug-in stores them
        /// encrypted.
        /// </summary>
        public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
    }
}
