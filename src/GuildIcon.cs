/*
 * Shows a guild mark sprite and an optional border line on two child objects, handing each sprite
 * path on through the ChangeSpriteByPath message.
 */
using UnityEngine;
using System;

public class GuildIcon : MonoBehaviour 
{
    public GameObject _objectIcon;
    public GameObject _objectLine;

    void SetGuildMarkBasic(GuildMarkBasic _basic)
    {
        // 마크가 없을 경우를 위한 초기화
        _objectIcon.SetActive(true);
        _objectIcon.SendMessage("ChangeSpriteByPath", _basic._markName);
    }
    void SetMarkLine(string _path)
    {
        // 존재하지 않을 경우 
        if (String.IsNullOrEmpty(_path) || _path == "none")
        {
            // An empty path or the literal "none" hides the line object instead of loading a
            // sprite.
            _objectLine.SetActive(false);
        }
        else
        {
            _objectLine.SetActive(true);
            _objectLine.SendMessage("ChangeSpriteByPath", _path);
        }
    }
}
