/*
 * Builds the scrollable list of breakable heroes: owned heroes with at least one card whose rarity
 * passes the panel's filter. It also gives the panel access to the list's selection flags and to
 * its items by hero number. The group item that holds the entries is created lazily on the first
 * refresh and reused afterwards.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class fcUI_Company_BreakHeroScrollRect : fcUI_ScrollRect
{
    protected fcUI_HeroGroupItem                _heroGroupItem  = null;
    private List<HeroInfo> lstHero = new List<HeroInfo>();

    protected override void Start()
    {
        base.Start();
        _parentScrollRect = fcUI_MainSlidePanelView.instance;
    }

    public void RefreshHeroList( int[] filter_rarity, bool isUpdatePosition = true )
    {
        // Only the first call instantiates the group item under content; later calls reuse it.
        if ( _heroGroupItem == false )
        {
            GameObject goInst = null;
            fcUIUtil.CreateUIInstanceObject( out goInst, fcResourceManager.LoadPrefab( "UX_HeroGroupItem" ), content.gameObject, string.Empty );
            _heroGroupItem                      = goInst.GetComponent<fcUI_HeroGroupItem>();
            _heroGroupItem.minimumSize          = new Vector2( defaultContentSize.x, 0.0f );
            _heroGroupItem.heroDragItemName     = AssetName.Prefab.BREAKHERO_ITEM;

            // fcUI_GridLayoutGroup 부모임에도 불구하고 StartVar에 매우 안좋은 방식으로 해놓은 함수 때문에 표시타이틀이 있는 경우는 따로 처리해준다
            if ( _heroGroupItem.goTitleBar != null )
            {
                _heroGroupItem.contentTransform.anchoredPosition = Vector2.zero;
                _heroGroupItem.goTitleBar.SetActive( false );
            }
        }
        
		if ( _heroGroupItem == false )
            return ;
        
        lstHero.Clear();

        List<HeroInfo> lstTemp = new List<HeroInfo>( fcSingleton<fcPlayerInfo>.Instance.dicHeroList.Values );
        for ( int i = 0; i < lstTemp.Count; ++i )
        {
            // Heroes without cards, without hero data, or whose rarity flag is not 1 are left out.
            if ( lstTemp[i].card_cnt == 0 )
                continue ;
            
            /// #1. Filter Rarity에 따른 작업. 
            fcDataInfoHero heroData = fcSingleton<fcDataManager>.Instance.GetDataInfo<fcDataInfoHero>( lstTemp[i].hero_key, fcE_DATAINFO_TYPE.Hero );
            if ( heroData == null ) continue;
            if ( filter_rarity[(int)heroData._heroRarity] != 1 ) continue;
            lstHero.Add( lstTemp[i] );
        }

        // When false, the scroll position is kept, which the panel relies on after a break.
        if ( isUpdatePosition )
            ResetMovePosition();

        _heroGroupItem.RefreshHeroInfoOwned( lstHero, fcUI_Define.UI_HeroGroupItem.OwnedType.BreakHero, this );
        
        // fcUI_GridLayoutGroup의 UpdateContentObjectSize() 함수는 virtual이기때문에 override된 함수가 불러지게 된다
        UpdateContentObjectSize( _heroGroupItem, lstHero.Count, 0.5f );
    }
    
    public override void ResetMovePosition()
    {
        base.ResetMovePosition();
        
        if ( _heroGroupItem )
            _heroGroupItem.ResetPosition();
    }
    
    /// <summary>
    /// Returns a new empty list when there is no group item, so the panel's index checks fail and
    /// nothing is flagged.
    /// </summary>
    public List<bool> GetGroupSelectedItemList()
    {
        List<bool> result = new List<bool>();
        if ( _heroGroupItem != null )
        {
            result = _heroGroupItem.lstSelectedItem;
        }

        return result;
    }

    /// <summary>
    /// Returns null when there is no group item, when no entry has that hero number, or when the
    /// entry is not a break hero item.
    /// </summary>
    public fcUI_BreakHeroItem FindHeroDragInfo( ulong hero_no )
    {
        if ( _heroGroupItem == null )
            return null;

        fcUI_HeroItemBase heroDragInfo = _heroGroupItem.FindHeroDragInfoByHeroNo( hero_no );
        return ( heroDragInfo != null ) ? heroDragInfo as fcUI_BreakHeroItem : null;
    }
}
