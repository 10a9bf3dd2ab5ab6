/*
 * Hero entities are built from a HeroParam. Initialize and ResstMyself copy cloth, face and
 * gender, look up the player config by templateID, and take move speeds and phy from it. Both
 * return false if the base call fails, the param is not a HeroParam, or the config is missing.
 * Role flags live in one int bitmask, where enum value n uses bit n-1 and None is always treated
 * as set. Only Initialize sets that mask and the body sprite, and it hides the hero when Camping
 * is set. The sprite helpers give real results only when the sprite is a MapSprite.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

public abstract class HeroParam : AttackerParam
{
    public int templateID;
    public UInt16 ClothId;
    public Byte FaceId;
    public Byte Gender;
    public int flags;

    protected HeroParam()
    {
    }
}

public abstract class Hero : Attacker
{
    public System.Action SocialContactAction;
    public UInt16 m_ClothId { get; private set;}
    public Byte m_FaceId { get; private set; }
    public Byte m_Gender { get; private set; }
    public int m_phy;
    public int MaxPhy { get; private set; }
    public int RestPhy{ get; private set; }

	protected UFramework.CFG_Player m_config;
    private int _flags = 0;
    protected bool _isDisplayed = true;

    protected Hero()
    {
    }

    public bool IsDisplayed{get{return _isDisplayed;}}         
    
    public HeroHeadTag CurHeadTag { get;protected set; }
    public virtual void SetHeadTag(HeroHeadTag tag)
    {
        // Returns early on an unchanged tag, so SocialContactAction fires only on a real change.
        if (CurHeadTag == tag)
        {
            return;
        }

        CurHeadTag = tag;
        if (SocialContactAction != null)
        {
            SocialContactAction();
        }
    }

    public bool CheckHeroState(eRoleFlags eflag)
    {
        if (eflag == eRoleFlags.None)
        {
            return true;
        }
        
        // An enum value of 3 gives 1 << 2 = 4, which is bit 2. Only that bit is then tested.
        int flag = 1 << ((int)eflag - 1);
        return (_flags & flag) == flag;
    }

    /// <summary>
    /// Replaces the whole mask with raw bits, not enum values, so every earlier state is
    /// overwritten.
    /// </summary>
    public virtual void SetHeroState(int flag)
    {
        _flags = flag;
    }

    public virtual void AddHeroState(eRoleFlags eflag)
    {
        if (eflag == eRoleFlags.None)
        {
            return;
        }

        int flag = 1 << ((int)eflag - 1);
        _flags = _flags | flag;
    }

    public virtual void Show()
    {
        _isDisplayed = true;
    }

    public virtual void Hide()
    {
        _isDisplayed = false;
    }

    public virtual void CancelHeroState(eRoleFlags eflag)
    {
        if (eflag == eRoleFlags.None)
        {
            return;
        }

        int flag = 1 << ((int)eflag - 1);
        // Clears only this flag's bit and keeps every other bit.
        _flags = _flags &~ flag;
    }

    public string GetHeadIconRes()
    {
        if (m_config != null)
        {
            // Needs both lookups to succeed. If the player config or the general config is
            // missing, the method falls through and returns null.
            UFramework.CFG_General cfg_genral = Kernel<ConfigLoaderManager>.Instance().GetGeneralConfig(m_config.PlayerGeneralID);

            if (cfg_genral != null)
            {
                return cfg_genral.GetHeadResName(1);
            }
        }
        return null;
    }

    public UFramework.CFG_Player GetConfHero()
    {
        return m_config;
    }
    
  public override bool Initialize<T>(EntityParam param)
  {
      if(!base.Initialize<T>(param))
      {
          return false;
      }
      
      // Runs after base.Initialize, so on a wrong param type the base part has already been set up
      // before false is returned.
      if(!(param is HeroParam))
      {
          return false;
      }
      
      HeroParam hero_param = param as HeroParam;
      m_ClothId = hero_param.ClothId;
      m_FaceId = hero_param.FaceId;
      m_Gender = hero_param.Gender;
      
      m_config = Kernel<ConfigLoaderManager>.Instance().GetPlayerConfig(hero_param.templateID);
      
      // A missing config returns false after the cloth, face and gender fields have already been
      // assigned.
      if(m_config == null)
      {
          return false;
      }
      
      m_moveSpeedCity = m_config.MoveSpeedCity;
      m_moveSpeedWorld = m_config.MoveSpeedWorld;
      
      MaxPhy = m_config.MaxPhy;
      RestPhy = m_config.PhyInterval;
      
      // The flags must be set here, before the Camping check below, so the hero starts hidden
      // whenever the param carries that flag.
      _flags = hero_param.flags;
      
      // The config's map body is loaded only when the param gives no sprite name.
      if(string.IsNullOrEmpty(hero_param.spriteResName))
      {
          LoadSpriteBody(m_config.ResNameInMap);
      }
      
      if(CheckHeroState(eRoleFlags.Camping))
      {
          Hide();
      }
      
      entityType = EntityType.None;
      
      return true;
  }

    /// <summary>
    /// Same steps as Initialize, but it leaves the flag mask, the sprite and the shown or hidden
    /// state as they were.
    /// </summary>
    public override bool ResstMyself(EntityParam param)
  {
      if(!base.ResstMyself(param))
      {
          return false;
      }
      
      if(!(param is HeroParam))
      {
          return false;
      }
      
      HeroParam hero_param = param as HeroParam;
      m_ClothId = hero_param.ClothId;
      m_FaceId = hero_param.FaceId;
      m_Gender = hero_param.Gender;
      
      m_config = Kernel<ConfigLoaderManager>.Instance().GetPlayerConfig(hero_param.templateID);
      
      if(m_config == null)
      {
          return false;
      }
      
      m_moveSpeedCity = m_config.MoveSpeedCity;
      m_moveSpeedWorld = m_config.MoveSpeedWorld;
      
      MaxPhy = m_config.MaxPhy;
      RestPhy = m_config.PhyInterval;
      
      entityType = EntityType.None;
      
      return true;
  }

  public Transform GetNamePoint()
  {
	  if ( m_sprite is MapSprite )
	  {
		  return (m_sprite as MapSprite).GetTrans;
	  }
	  
	  return null;
  }

  public Transform GetTaskPoint()
  {
	  if ( m_sprite is MapSprite )
	  {
		  return (m_sprite as MapSprite).GetTaskTrans;
	  }
	  
	  return null;
  }
  
  public Rect GetColliderRect()
  {
	if ( m_sprite is MapSprite )
    {
        // For a position of (2, 3), the rect spans x from 1.75 to 2.25 and y from 3 to 3.6. It is
        // centred horizontally on the sprite and extends upward from it.
        Vector3 pos = m_sprite.transform.position;
        return new Rect
        (
			pos.x - 0.25f,
            pos.y,
			0.5f,
			0.6f
        );
    }
    
    return Rect.zero;
  }
  
  public override void Update()
  {
	  base.Update();
  }
}

/// <summary>
/// Extends HeroParam with currency, level and renown fields. None of them are read by Hero.
/// </summary>
public class MasterParam : HeroParam
{
    public CurrencyLogic Currency;
    public int MasterLevel;
    public int RenownExp;
}
