/*
 * Runs the shared behaviour of the coloured enemies: movement, level-ups, drawing and what happens
 * when an enemy touches the player, an orb or another enemy. Subclasses set position, textures and
 * size, then call initialise() before the first update(). setList hands in the five shared enemy
 * lists, which every eatTest and target lookup reads, so it must be called before update(). Each
 * frame a subclass picks a target and moves, then calls update(). That call handles the
 * return-to-centre rule, death, level and sprite changes, and collisions.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorreNia
{
  public class BaseAI
  {
    /// <summary>
    /// Position in world units, and the sprite is moved to it at the end of every update().
    /// </summary>
    protected Vector2 vPosition = Vector2.Zero;
    /// <summary>
    /// Only its direction is kept: attack and flee rebuild it as a unit vector each call, and its
    /// angle is the current heading.
    /// </summary>
    protected Vector2 vVelocity = Vector2.Zero;
    protected Sprite sBG = new Sprite();
    /// <summary>
    /// One sprite texture per level; iCurrentLevel indexes it and is held to 0..4.
    /// </summary>
    protected Texture2D[] tBackground = new Texture2D[5];
    protected int iSize;
    /// <summary>
    /// Movement speed in world units per second, so at 1/60 s a frame the enemy moves about 1.33
    /// units.
    /// </summary>
    protected int iSpeed = 80;
    protected AIType type = AIType.Black;
    protected List<BlueAI> lBlueAI;
    protected List<RedAI> lRedAI;
    protected List<BlackAI> lBlackAI;
    protected List<YellowAI> lYellowAI;
    protected List<GreenAI> lGreenAI;
    protected AIState state = new AIState();
    protected AITarget eTarget = new AITarget();
    /// <summary>
    /// Index into whichever list eTarget names; it is not used when eTarget is Player.
    /// </summary>
    protected int iTarget;
    protected Vector2 vTargetPosition;
    protected int iCurrentLevel;
    protected int iValue;
    /// <summary>
    /// Size thresholds per level, filled by initialise(); update() reads all nine, so initialise()
    /// must run first.
    /// </summary>
    protected int[] iPlayerLevels;
    protected bool bEnableGun = false;
    protected bool bDead = false;

    public void initialise()
    {
      iPlayerLevels = new int[9];
      iPlayerLevels[0] = 5;
      iPlayerLevels[1] = 10;
      iPlayerLevels[2] = 20;
      iPlayerLevels[3] = 40;
      iPlayerLevels[4] = 70;
      iPlayerLevels[5] = 110;
      iPlayerLevels[6] = 170;
      iPlayerLevels[7] = 250;
      iPlayerLevels[8] = 500;

      iCurrentLevel = 0;

      // vTargetPosition starts at zero, so only an enemy starting within 40 units of the origin
      // gets a random wander point here, within 600 units on each axis.
      if (Vector2.Distance(vTargetPosition, vPosition) < 40)
        vTargetPosition = new Vector2(Rand.Next((int)vPosition.X - 600, (int)vPosition.X + 600), Rand.Next((int)vPosition.Y - 600, (int)vPosition.Y + 600));
    }

    /// <summary>
    /// The lists are kept by reference, so enemies added to or removed from them later are seen
    /// here too.
    /// </summary>
    public void setList(ref List<BlueAI> blueAI, ref List<RedAI> redAI, ref List<BlackAI> blackAI, ref List<YellowAI> yellowAI, ref List<GreenAI> greenAI)
    {
      lBlueAI = blueAI;
      lRedAI = redAI;
      lBlackAI = blackAI;
      lYellowAI = yellowAI;
      lGreenAI = greenAI;
    }

    public void update(float fElapsed, Player player)
    {
      // Leaving the ±2500 square that the minimap also covers forces the Return state, whatever
      // state a subclass set.
      if ((vPosition.X < -2500) || (vPosition.X > 2500) ||
        (vPosition.Y < -2500) || (vPosition.Y > 2500))
        state = AIState.Return;

      if (state == AIState.Return)
      {
        vTargetPosition = Vector2.Zero;
        // Steers toward the origin one step before the distance test, so the enemy is already
        // heading back on the frame it is caught.
        attack(fElapsed);
        // 1800 is well inside the 2500 edge, so the enemy travels some way back before it picks a
        // random point around itself and wanders again.
        if (Vector2.Distance(vTargetPosition, vPosition) < 1800)
        {
          vTargetPosition = new Vector2(Rand.Next((int)vPosition.X - 600, (int)vPosition.X + 600), Rand.Next((int)vPosition.Y - 600, (int)vPosition.Y + 600));
          state = AIState.Wander;
        }
      }

      if (iSize <= 0)
        bDead = true;

      // Walks up the thresholds until size falls short of one. Size 45 passes 5, 10, 20 and 40 and
      // stops at 70, so the level goes from 0 to 4 in one frame. The gun test reads the level
      // before it is raised for that step, so it turns on at the fourth passed threshold. The gun
      // is never turned off here.
      for (int i = 0; i < 9; i++)
      {
        if (iSize < iPlayerLevels[i])
          break;

        if (iCurrentLevel >= 3)
          bEnableGun = true;

        // A level only goes up here, never down, even if the size later drops below a threshold.
        if (i > iCurrentLevel - 1)
        {
          iCurrentLevel = i + 1;

          // Sizes of 110 or more would give level 6 to 9, so the level is held to 4, the last
          // texture slot.
          if (iCurrentLevel >= 5)
            iCurrentLevel = 4;

          sBG.setScale(1.0f, 1.0f);
          sBG.setTexture(tBackground[iCurrentLevel]);
          sBG.setAlignment(SpriteAlignment.Center);
        }
      }

      eatTest(player);
      sBG.setPosition(vPosition);
    }

    public void setTargetID(int value)
    {
      iTarget = value;
    }

    public int getTargetID()
    {
      return iTarget;
    }

    public bool isDead()
    {
      return bDead;
    }

    public Sprite getSprite()
    {
      return sBG;
    }

    public void setPosition(Vector2 pos)
    {
      vPosition = pos;
      sBG.setPosition(vPosition);
    }

    public Vector2 getPosition()
    {
      return vPosition;
    }

    public int getSize()
    {
      return iSize;
    }

    public void setSize(int size)
    {
      iSize = size;
    }

    /// <summary>
    /// The size label is placed by world-to-screen mapping: (position − camera) × zoom + half the
    /// screen, then 50 pixels up. Its scale is 2 − zoom, so at zoom 1 it draws at scale 1 and it
    /// grows as the camera zooms out.
    /// </summary>
    public void render(SpriteBatch batch, Camera2D cam)
    {
      sBG.render(batch,cam);
      if (iSize > 0)
      {
        batch.Begin();
        batch.DrawString(Game1.spriteFont, iSize.ToString(), (sBG.getPosition() - cam.getPosition()) * cam.getZoom() + GameHelper.ScreenSize / 2 - new Vector2(0, 50), Color.Yellow,0, 
          Vector2.Zero, 2 - cam.getZoom(), SpriteEffects.None, 0);
        batch.End();
      }
    }

    public void render(SpriteBatch batch)
    {
      sBG.render(batch);
    }

    /// <summary>
    /// Turns the current heading toward vTargetPosition by at most 10 × fElapsed, then moves iSpeed
    /// × fElapsed along it. With zero velocity Math.Atan2(0, 0) gives 0, so a new enemy starts from
    /// a heading along +X.
    /// </summary>
    public void attack(float fElapsed)
    {
      float orientation = (float)Math.Atan2(vVelocity.Y, vVelocity.X);
      float newOrientation = Util.turnToFace(vPosition,
        vTargetPosition, orientation, 10 * fElapsed);
      vVelocity = new Vector2(0, 0);
      vVelocity.X = (float)Math.Cos(newOrientation);
      vVelocity.Y = (float)Math.Sin(newOrientation);
      vPosition += vVelocity  * (float)iSpeed * fElapsed;
    }

    /// <summary>
    /// Steers toward the target mirrored through its own position. At (100, 0) with the target at
    /// (150, 0) it heads for (50, 0), straight away from it.
    /// </summary>
    public void flee(float fElapsed)
    {
      float orientation = (float)Math.Atan2(vVelocity.Y, vVelocity.X);
      float newOrientation = Util.turnToFace(vPosition,
        vPosition - (vTargetPosition - vPosition), orientation, 10 * fElapsed);
      vVelocity = new Vector2(0, 0);
      vVelocity.X = (float)Math.Cos(newOrientation);
      vVelocity.Y = (float)Math.Sin(newOrientation);
      vPosition += vVelocity * (float)iSpeed * fElapsed;
    }

    /// <summary>
    /// Reads eTarget and iTarget; for an enemy target iTarget must be a valid index in that list.
    /// </summary>
    public void calculateTargetPosition(Player player)
    {
      switch (eTarget)
      {
        case AITarget.Player:
          vTargetPosition = player.getPosition();
          break;
        case AITarget.Green:
          vTargetPosition = lGreenAI[iTarget].getPosition();
          break;
        case AITarget.Blue:
          vTargetPosition = lBlueAI[iTarget].getPosition();
          break;
        case AITarget.Red:
          vTargetPosition = lRedAI[iTarget].getPosition();
          break;
        case AITarget.Black:
          vTargetPosition = lBlackAI[iTarget].getPosition();
          break;
        case AITarget.Yellow:
          vTargetPosition = lYellowAI[iTarget].getPosition();
          break;
        default:
          vTargetPosition = Vector2.Zero;
          break;
      }
    }

    /// <summary>
    /// Contact distance is the sum of both sprite widths; an unknown target gives 0.
    /// </summary>
    public float calculateTargetDistance(Player player, AITarget target, int targetID)
    {
      switch (target)
      {
        case AITarget.Player:
          return player.getSprite().getWidth() + sBG.getWidth();
        case AITarget.Green:
          return lGreenAI[targetID].getSprite().getWidth() + sBG.getWidth();
        case AITarget.Blue:
          return lBlueAI[targetID].getSprite().getWidth() + sBG.getWidth();
        case AITarget.Red:
          return lRedAI[targetID].getSprite().getWidth() + sBG.getWidth();
        case AITarget.Black:
          return lBlackAI[targetID].getSprite().getWidth() + sBG.getWidth();
        case AITarget.Yellow:
          return lYellowAI[targetID].getSprite().getWidth() + sBG.getWidth();
        default:
          return 0;
      }
    }

    /// <summary>
    /// Has no Player case, so a Player target gives Vector2.Zero here.
    /// </summary>
    public Vector2 calculateTargetPosition(AITarget target, int targetID)
    {
      switch (target)
      {
        case AITarget.Green:
          return lGreenAI[targetID].getPosition();
        case AITarget.Blue:
          return lBlueAI[targetID].getPosition();
        case AITarget.Red:
          return lRedAI[targetID].getPosition();
        case AITarget.Black:
          return lBlackAI[targetID].getPosition();
        case AITarget.Yellow:
          return lYellowAI[targetID].getPosition();
        default:
          return Vector2.Zero;
      }
    }

    public void setState(AIState value)
    {
      state = value;
    }

    public AITarget getTarget()
    {
      return eTarget;
    }
    
    public void setTarget(AITarget value)
    {
      eTarget = value;
    }

    /// <summary>
    /// The player is touched when within half its sprite width. The player's value is read first
    /// because setValue changes it. A black enemy of size 30 touching a player worth 12 leaves the
    /// player at 42 and itself at 18. Any other type takes the 12, growing to 42, and sets the
    /// player to 0. Nothing happens while this enemy's size is 0 or less.
    /// </summary>
    public void eatTest(Player player)
    {
      if (Vector2.Distance(player.getPosition(), vPosition) < player.getSprite().getWidth() / 2)
      {
        int tInt = player.getValue();
        if (iSize > 0)
        {
          if (type == AIType.Black)
          {
            player.setValue(player.getValue() + iSize);
            iSize -= tInt;
          }
          else
          {
            player.setValue(0);
            iSize += tInt;
          }
        }
      }
      // Any orb within half its own width of this enemy sets the player's value to 0.
      List<Orb> orbs = player.getOrbs();
      for (int i = 0; i < orbs.Count; i++)
      {
        if (Vector2.Distance(orbs[i].getPosition(), vPosition) < orbs[i].getWidth() / 2)
          player.setValue(0);
      }

      // Each enemy in every list is tested by reference against this one, so an enemy never fights
      // itself. Dead enemies are skipped, and any other within 40 units starts a size duel.
      for (int i = 0; i < lBlueAI.Count; i++)
      {
        if (lBlueAI[i] != this && lBlueAI[i].isDead() == false && Vector2.Distance(calculateTargetPosition(AITarget.Blue, i), vPosition) < 40)
        {
          setSize(AITarget.Blue, i);
        }
      }
      for (int i = 0; i < lRedAI.Count; i++)
      {
        if (lRedAI[i] != this && lRedAI[i].isDead() == false && Vector2.Distance(calculateTargetPosition(AITarget.Red, i), vPosition) < 40)
        {
          setSize(AITarget.Red, i);
        }
      }
      for (int i = 0; i < lBlackAI.Count; i++)
      {
        if (lBlackAI[i] != this && lBlackAI[i].isDead() == false && Vector2.Distance(calculateTargetPosition(AITarget.Black, i), vPosition) < 40)
        {
          setSize(AITarget.Black, i);
        }
      }
      for (int i = 0; i < lYellowAI.Count; i++)
      {
        if (lYellowAI[i] != this && lYellowAI[i].isDead() == false && Vector2.Distance(calculateTargetPosition(AITarget.Yellow, i), vPosition) < 40)
        {
          setSize(AITarget.Yellow, i);
        }
      }
      for (int i = 0; i < lGreenAI.Count; i++)
      {
        if (lGreenAI[i] != this && lGreenAI[i].isDead() == false && Vector2.Distance(calculateTargetPosition(AITarget.Green, i), vPosition) < 40)
        {
          setSize(AITarget.Green, i);
        }
      }
    }

    /// <summary>
    /// Despite its name, myValue holds the other enemy's size. The larger side wins: at 30 versus
    /// 10 the winner goes to 40 and the loser to -20. With equal sizes the other enemy wins. A side
    /// already beaten to 0 or below this frame takes no part.
    /// </summary>
    private void setSize(AITarget target, int targetID)
    {
      int myValue;
      int theirValue = myValue = getSize(target, targetID);
      if (iSize <= 0 || theirValue <= 0)
        return;
      if (myValue < iSize)
      {
        setSize(target, targetID, -iSize);
        iSize += theirValue;
      }
      else
      {
        setSize(target, targetID, iSize);
        iSize -= theirValue;
      }
    }

    /// <summary>
    /// Adds value to the target's size; a Player or unknown target is left unchanged.
    /// </summary>
    private void setSize(AITarget target, int targetID, int value)
    {
      switch (target)
      {
        case AITarget.Green:
          lGreenAI[targetID].setSize(value + lGreenAI[targetID].getSize());
          break;
        case AITarget.Blue:
          lBlueAI[targetID].setSize(value + lBlueAI[targetID].getSize());
          break;
        case AITarget.Red:
          lRedAI[targetID].setSize(value + lRedAI[targetID].getSize());
          break;
        case AITarget.Black:
          lBlackAI[targetID].setSize(value + lBlackAI[targetID].getSize());
          break;
        case AITarget.Yellow:
          lYellowAI[targetID].setSize(value + lYellowAI[targetID].getSize());
          break;
      }
    }

    /// <summary>
    /// Player and unknown targets read as 0, which makes the duel above return without change.
    /// </summary>
    private int getSize(AITarget target, int targetID)
    {
      switch (target)
      {
        case AITarget.Green:
          return lGreenAI[targetID].getSize();
        case AITarget.Blue:
          return lBlueAI[targetID].getSize();
        case AITarget.Red:
          return lRedAI[targetID].getSize();
        case AITarget.Black:
          return lBlackAI[targetID].getSize();
        case AITarget.Yellow:
          return lYellowAI[targetID].getSize();
        default:
          return 0;
      }
    }
  }
}
