/*
 * Declares a MonoBehaviour with no members, so attaching it adds no behaviour.
 */
using UnityEngine;

namespace Common.Behaviours {
	public class CopyPasteCollidersTree : MonoBehaviour {



	}
}
