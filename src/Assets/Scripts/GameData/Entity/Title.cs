/*
 * Keeps the player's titles as title config row indices with their name label ids, plus a Current
 * entry.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Title
{
    public TitleItem Current;
    public List<TitleItem> listTitle = new List<TitleItem>();

    public Title()
    {}

    public bool Contain( int index )
    {
        for ( int i = 0; i < listTitle.Count; i++ )
        {
            if ( listTitle[i].index == index )
            {
                return true;
            }
        }

        return false;
    }

    public TitleItem AddTitle( int index )
    {
        // Returns null both for an index already held and for one missing from title table 1; only
        // a new, configured index is stored and returned.
        for ( int i = 0; i < listTitle.Count; i++ )
        {
            if ( listTitle[i].index == index )
            {
                return null;
            }
        }

        cfg_Title cfg = GameConfig.Title( 1, index );
        if ( null != cfg )
        {
            TitleItem item = new TitleItem();
            item.DesId = cfg.NameLb;
            item.index  = index;
            listTitle.Add( item );
            return item;
        }
        return null;
    }

}

[Serializable]
public class TitleItem
{
    public int index; // the table lines  
    public int DesId;


    public TitleItem()
    {}
}
