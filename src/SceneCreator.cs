/*
 * One frame after Start it turns on every object in _objectActiveList and turns off every object
 * in _objectActiveInList. Half a second later it makes _objectBlack white and starts its fade
 * toward transparent white.
 */
using UnityEngine;
using System.Collections;

public class SceneCreator : MonoBehaviour
{
    public GameObject[] _objectActiveList;
    public GameObject[] _objectActiveInList;

    public GameObject _objectBlack;

    void Start()
    {
        StartCoroutine("Initialize");
    }

    IEnumerator Initialize()
    {
        yield return null;

        if (null != _objectActiveList)
        {
            foreach (GameObject _object in _objectActiveList)
            {
                _object.SetActive(true);
            }
        }

        if (null != _objectActiveInList)
        {
            foreach (GameObject _object in _objectActiveInList)
            {
                _object.SetActive(false);
            }
        }

        StartCoroutine("HideBlackSprite");
    }


    IEnumerator HideBlackSprite()
    {
        yield return new WaitForSeconds(0.5f);

        // _objectBlack must be assigned and have receivers for both messages; by default
        // SendMessage logs an error when no receiver exists.
        _objectBlack.SendMessage("SetColor", Color.white);
        _objectBlack.SendMessage("StartFadeEffect", new ColorFadeData(Color.white, 0.0f, new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.2f));
    }
}
