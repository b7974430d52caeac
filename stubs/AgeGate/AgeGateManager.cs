// Stand-in for the AgeGate plugin's AgeGateManager (AgeGate): Age is -1 until the player gives one on the age
// screen (SubmitAge, which the host's `age N` command calls); the age and the permission-flow flag are kept in
// PlayerPrefs.
using UnityEngine;

namespace AgeGate
{
    public static class AgeGateManager
    {
        public const int LegalAge = 16;

        private const string AgeKey = "AgeGate_Age";
        private const string PermissionFlowKey = "AgeGate_IsFirstTimePermissionFlow";

        public static int Age
        {
            get { return PlayerPrefs.GetInt(AgeKey, -1); }
        }

        public static bool IsFirstTimePermissionFlow
        {
            get { return PlayerPrefs.GetInt(PermissionFlowKey, 0) == 1; }
            set { PlayerPrefs.SetInt(PermissionFlowKey, value ? 1 : 0); }
        }

        /// <summary>
        /// The age screen: the player gives an age.
        /// </summary>
        public static void SubmitAge(int age)
        {
            PlayerPrefs.SetInt(AgeKey, age);
            PlayerPrefs.Save();
            Debug.Log("AgeGate: age " + age + " given");
        }
    }
}
