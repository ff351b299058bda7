using UnityEngine;

/// <summary>
/// The character screen's touch area; unlocks the character it shows once it has been paid for.
/// </summary>
public class TouchForCharacterSelectionScreen : MonoBehaviour
{
    public Character character;

    public void CharacterUnlockedSuccess(bool success)
    {
        if (success)
        {
            character.Unlocked = true;
        }
    }
}
