/*
 * Holds static selection state shared across scenes: chosen dual and single level numbers and
 * files, two mode flags, the loaded level list and the settings editor.
 */
using Syladex;

namespace GameSettings
{
    public static class CurrentState
    {
        public static int SelectedDualLevelNumber = 0;
        public static string SelectedDualLevelFile;
        public static int SelectedSingleLevelNumber = 0;
        public static string SelectedSingleLevelFile;
        public static bool gui_switcher2 = false;
        public static bool gui_switcher1 = false;

        public static levels.MahjongLevels levels;

        public static SettingsEditor editor;
    }
}
