/*
 * Switches a tile between a highlighted and a normal child object while a general's 2D trigger
 * collider overlaps it. The first general to enter is remembered. Enter and exit events from any
 * other general are ignored until that one leaves, so a second general crossing the tile cannot
 * reset the highlight.
 */
using UnityEngine;

public class TileAttrEffectListener : MonoBehaviour
{
    private GeneralSprite _curGeneral;

    public GameObject HighlightChild;

    public GameObject NormalChild;

    void OnTriggerEnter2D( Collider2D collision )
    {
        var other = collision.gameObject;
        GeneralSprite general = other.GetComponent<GeneralSprite>();
        if ( general == null )
        {
            return;
        }

        if ( _curGeneral != null && _curGeneral != general )
        { //不是最初生成的武将
            return;
        }

        SetState( true );

        // Cleared on exit so that the next general to enter can take over.
        _curGeneral = general;
    }

    void OnTriggerExit2D( Collider2D collision )
    {
        var other = collision.gameObject;
        GeneralSprite general = other.GetComponent<GeneralSprite>();
        if ( general == null )
        {
            return;
        }

        if ( _curGeneral != null && _curGeneral != general )
        { //不是最初生成的武将
            return;
        }

        SetState( false );

        _curGeneral = null;
    }

    public void SetState( bool highlight )
    {
        if ( HighlightChild != null )
        {
            HighlightChild.SetActive( highlight );
        }
        if ( NormalChild != null )
        {
            NormalChild.SetActive( !highlight );
        }
    }

    void Start()
    {
        // Tiles start in the normal state.
        SetState( false );
    }

    void OnDestroy()
    {
        _curGeneral = null;
    }
}
