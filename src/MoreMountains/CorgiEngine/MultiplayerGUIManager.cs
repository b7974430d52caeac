using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A class to handle multiplayer GUI. Basically handing the end screen
	/// </summary>
	public class MultiplayerGUIManager : GUIManager
	{
		[Header("Multiplayer Endgame")]
		public GameObject MPEndGameSplash;
		public Text MPEndGameText;

		public MultiplayerGUIManager()
		{
			
		}

		/// <summary>
		/// Enables the multiplayer endgame screen
		/// </summary>
		public virtual void ShowMultiplayerEndgame()
		{
			// MPEndGameSplash must be assigned in the inspector, and nothing here hides it again.
			MPEndGameSplash.SetActive(true);
		}

		/// <summary>
		/// Sets the content of the multiplayer endgame text
		/// </summary>
		/// <param name="text">Text.</param>
		public virtual void SetMultiplayerEndgameText(string text)
		{
			// This replaces the whole text, so pass the complete final message.
			MPEndGameText.text = text;
		}
	}
}
