/*
 * Applies a new-character badge's image and localized caption from a NewTitleDictionaryBasic; a
 * null argument leaves the badge as it was.
 */
using UnityEngine;

public class DictinaryNewIcon : MonoBehaviour
{
    public GameObject _NewCharicon;

    public GameObject _NewCharlabel;

    void SetTitleCodeObject( NewTitleDictionaryBasic _newcharbasic )
    {
        if ( _newcharbasic != null )
        {
            _NewCharicon.SendMessage( "ChangeSpriteByPath", _newcharbasic._titleImagePath );
            _NewCharlabel.SendMessage( "SetText", LocalTextData.GetLocalText( _newcharbasic._titleTextCode ) );
        }
    }
}
