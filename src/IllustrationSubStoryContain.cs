/*
 * Shows the current story character's sub-story list. It falls back to an empty message when there
 * is no character, no sub-story data or an empty list.
 */
using UnityEngine;

public class IllustrationSubStoryContain : MonoBehaviour
{

    public GameObject _objectItemList;
    public GameObject _objectEmptyMessage;


    void SelectWindow()
    {
        CharBasic basic = CharDictionaryData.StoryCharBasic;
        if (basic != null)
        {
            CharSubStoryBasic subStoryBasic = SubStoryData.GetCharSubStoryBasic(basic.GetUniqueCode());
            if(subStoryBasic != null)
            {
                var list = subStoryBasic.GetMySubStoryList();
                if(list != null && list.Count > 0)
                {
                    _objectEmptyMessage.SetActive(false);
                    _objectItemList.SetActive(true);

                    _objectItemList.SendMessage("SetCharBasic", basic);
                    _objectItemList.SendMessage("Initialize", subStoryBasic.GetMySubStoryList());

                    return;
                }
            }
        }

        _objectItemList.SetActive(false);
        _objectEmptyMessage.SetActive(true);

    }

    /// <summary>
    /// Hides both the list and the empty message.
    /// </summary>
    void UnSelectWindow()
    {
        _objectItemList.SetActive(false);
        _objectEmptyMessage.SetActive(false);
    }

    
}
