/*
 * Persists a snapshot of CurrentState's level and menu selections to a file under Unity's
 * persistentDataPath with BinaryFormatter, and copies it back. SaveSettingsToDisk builds a
 * FormattedSetting from CurrentState, turns it into bytes through SettingsToBytes and overwrites
 * the file. LoadSettingsFromDisk reverses that through BytesToSettings. The Settings field holds
 * the latest snapshot either way.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using levels;
using UnityEngine;

namespace GameSettings
{
    public class SettingsEditor
    {
        public FormattedSetting Settings;
        
        public void SaveSettingsToDisk()
        {
            // A new object is built on each call, so Settings mirrors CurrentState at the moment
            // of saving rather than an earlier load.
            Settings = new FormattedSetting();
            Settings.levels = CurrentState.levels;
            Settings.SelectedDualLevelFile = CurrentState.SelectedDualLevelFile;
            Settings.SelectedDualLevelNumber = CurrentState.SelectedDualLevelNumber;
            Settings.SelectedSingleLevelFile = CurrentState.SelectedSingleLevelFile;
            Settings.SelectedSingleLevelNumber = CurrentState.SelectedSingleLevelNumber;
            Settings.gui_switcher2 = CurrentState.gui_switcher2;
            Settings.gui_switcher1 = CurrentState.gui_switcher1;
            
            byte[] bfs = SettingsToBytes(Settings);
            
            string Path = Application.persistentDataPath + "/game.settings";
            File.WriteAllBytes(Path, bfs);
        }
        
        public void LoadSettingsFromDisk()
        {
            // With no file yet nothing changes, and CurrentState keeps whatever values it already
            // holds.
            if (File.Exists(Application.persistentDataPath + "/game.settings"))
            {
                string Path = Application.persistentDataPath + "/game.settings";
                byte[] bfs = File.ReadAllBytes(Path);
                
                // A damaged or incompatible file makes Deserialize throw here, before any
                // CurrentState field is overwritten.
                Settings = BytesToSettings(bfs);
                CurrentState.levels = Settings.levels;
                CurrentState.SelectedDualLevelFile = Settings.SelectedDualLevelFile;
                CurrentState.SelectedDualLevelNumber = Settings.SelectedDualLevelNumber;
                CurrentState.SelectedSingleLevelFile = Settings.SelectedSingleLevelFile;
                CurrentState.SelectedSingleLevelNumber = Settings.SelectedSingleLevelNumber;
                CurrentState.gui_switcher2 = Settings.gui_switcher2;
                CurrentState.gui_switcher1 = Settings.gui_switcher1;
            }            
        }
        
        public byte[] SettingsToBytes(FormattedSetting data)
        {
            BinaryFormatter binF = new BinaryFormatter();
            
            MemoryStream ms = new MemoryStream();
            binF.Serialize(ms, data);
            
            // ToArray copies the whole stream regardless of its position, so no rewind is needed
            // on this side.
            return ms.ToArray();
        }
        
        public FormattedSetting BytesToSettings(byte[] data)
        {
            MemoryStream ms = new MemoryStream();            
            BinaryFormatter binF = new BinaryFormatter();
            
            ms.Write(data, 0, data.Length);
            // Write leaves the position at the end, and Deserialize reads from the current
            // position, so without this rewind it would find no data.
            ms.Position = 0;
            
            return (FormattedSetting)binF.Deserialize(ms);
        }
        
    }

    /// <summary>
    /// BinaryFormatter requires this attribute, and MahjongLevels must be serializable too. Field
    /// names and types define the stored format, so renaming or retyping one can stop existing
    /// files from loading.
    /// </summary>
    [Serializable]
    public class FormattedSetting
    {
        public int SelectedDualLevelNumber;
        public String SelectedDualLevelFile;
        public int SelectedSingleLevelNumber;
        public String SelectedSingleLevelFile;
        public bool gui_switcher2;
        public bool gui_switcher1;
        
        public MahjongLevels levels;
        public bool soundEnabled;
    }
}
