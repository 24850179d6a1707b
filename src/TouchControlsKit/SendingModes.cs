/*
 * Defines three byte-backed mode values, numbered explicitly from zero to two.
 */
using UnityEngine;

namespace TouchControlsKit
{
	/// <summary>
	/// Explicit numbers keep each member's stored value fixed even if members are reordered.
	/// </summary>
	public enum SendingModes : byte { SendMessage = 0, SendMessageUpwards = 1, BroadcastMessage = 2 }
}
