/*
 * Shows the three daily guild battle rewards, for a win, a loss and a tie. Start creates one item
 * icon per slot, looks up that slot's random box from the battle mode data, and sets the slot's
 * label text and color. A click on an icon comes back through OnSelectTrigger with the box index
 * stored on the icon, and opens the item viewer.
 */
using UnityEngine;
using System;

/*******************************************************************************
 * 
 * @file	SmallGuildBattleRewardContain.cs
 * @brief	보상 아이템 보여주는 윈도우를 관리하는 클래스.
 *******************************************************************************/
public class SmallGuildBattleRewardContain : MonoBehaviour
{
    public Vector3 _iconPos;
    public Vector3 _iconScale;
    /// <summary>
    /// These arrays are indexed by slot number, and the slot number is cast to the reward icon
    /// type.
    /// </summary>
    public Transform[] _iconParents = new Transform[3];
    public UILabel[]   _labels      = new UILabel[3];
    public Color[]     _colors      = new Color[3];

    private GameObject[] _icons     = new GameObject[ 3 ];
    
    #region MonoBehaviour

    private void Start()
    {
        for( int i = 0; i < 3; ++i )
        {
            // An icon is created only while its slot is empty, so each slot gets at most one icon.
            if( _icons[i] == null )
            {
                _icons[i] = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
                Transform t = _icons[i].transform;
                t.parent = _iconParents[i];
                t.localScale = _iconScale;
                t.localPosition = _iconPos;

                RandomBoxBasic randomBoxBasic = GetRandomBoxBasicByIconType( i );
                // When no box is found, the icon is hidden and the loop moves on. That slot's
                // label text and color are then left unset too.
                if( null == randomBoxBasic )
                {
                    _icons[i].SetActive( false );
                    continue;
                }
                
                _icons[i].SetActive( true );
                _icons[i].SendMessage( "SetRandomBoxBasic" , randomBoxBasic );
                _icons[i].SendMessage("SetEventTrigger", gameObject);
                // The icon stores the box's _index, which OnSelectTrigger later receives back.
                _icons[i].SendMessage( "SetUniqueIndex", (uint)randomBoxBasic._index );
            }

            if( _labels[i] != null )
            {
                switch( (SmallGuildBattleRewardContainIconType)i )
                {
                    case SmallGuildBattleRewardContainIconType.SGBRCIT_WIN:
                        _labels[i].text = LocalTextData.GetLocalText( 144 );
                        break;

                    case SmallGuildBattleRewardContainIconType.SGBRCIT_LOSE:
                        _labels[i].text = LocalTextData.GetLocalText( 145 );
                        break;

                    case SmallGuildBattleRewardContainIconType.SGBRCIT_DROW:
                        _labels[i].text = LocalTextData.GetLocalText( 3044 );
                        break;
                }

                _labels[i].color = _colors[i];
            }
        }
    }
    #endregion MonoBehaviour

    private RandomBoxBasic GetRandomBoxBasicByIconType( int _type )
    {
        // Without battle mode data no reward can be looked up, so every slot ends up hidden.
        if( null == GuildInfoData.GetGuildBattleModeData() )
        {
            return null;
        }

        switch( (SmallGuildBattleRewardContainIconType)_type )
        {
            case SmallGuildBattleRewardContainIconType.SGBRCIT_WIN:
                return RandomBoxData.GetRandomBoxBasic(GuildInfoData.GetGuildBattleModeData()._guildBattleDailyWinRewardCode);
            case SmallGuildBattleRewardContainIconType.SGBRCIT_LOSE:
                return RandomBoxData.GetRandomBoxBasic(GuildInfoData.GetGuildBattleModeData()._guildBattleDailyLoseRewardCode);
            case SmallGuildBattleRewardContainIconType.SGBRCIT_DROW:
                return RandomBoxData.GetRandomBoxBasic(GuildInfoData.GetGuildBattleModeData()._guildBattleDailyTieRewardCode);
        }

        // A slot number that matches none of the three types yields no box.
        return null;
    }

    #region Event

    private void OnSelectTrigger( uint _index)
    {
        if( FindObjectManager.instance != null )
        {
            // The viewer opens only when the object manager exists. The clicked box's index is
            // passed as the card code.
            FindObjectManager.instance.SetViewer(new ViewerCardInfo(5, (int)_index, 1, 0, 0, null, null, "OnCompleteClose"));
        }
    }

    #endregion Event

    private void SelectWindow()
    {
        
    }

    private void UnSelectWindow()
    {

    }
}
