/*
 * Hunts or wanders as the black enemy, switching each frame between Wander, Attack and Flee.
 * attackAndFleeCheck picks the target and state, the state's movement runs, then base.update
 * handles bounds, level and collisions. Every path through the check sets the state to Attack or
 * Wander, so Flee lasts for a single update before being replaced. A Return state set by the base
 * class has no case here, so the base class alone steers it back.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NorreNia
{
  public class BlackAI : BaseAI
  {
    /// <summary>
    /// Textures, position and size must be set before base initialise, because that call reads the
    /// position to choose a first wander point.
    /// </summary>
    public void initialise(Vector2 startpos, Texture2D[] bg, int size)
    {
      tBackground = bg;
      sBG.initialise(bg[0]);
      sBG.setPosition(startpos);
      vPosition = startpos;
      iSize = size;
      type = AIType.Black;
      initialise();
    }

    public void update(float fElapsed, Player player)
    {
      switch (state)
      {
        case AIState.Wander:
          attackAndFleeCheck(fElapsed, player);
          // Within 40 units of its wander point it picks a new one within 600 units on each axis.
          if (Vector2.Distance(vTargetPosition, vPosition) < 40)
            vTargetPosition = new Vector2(Rand.Next((int)vPosition.X - 600, (int)vPosition.X + 600), Rand.Next((int)vPosition.Y - 600, (int)vPosition.Y + 600));
          
          attack(fElapsed);
          break;
        case AIState.Attack:
          attackAndFleeCheck(fElapsed, player);
          attack(fElapsed);
          // Armed enemies break off 150 units from the target, unarmed ones only at 10 units.
          if ((bEnableGun == true && Vector2.Distance(vTargetPosition, vPosition) < 150) ||
            (bEnableGun == false && Vector2.Distance(vTargetPosition, vPosition) < 10))
            state = AIState.Flee;

          break;
        case AIState.Flee:
          attackAndFleeCheck(fElapsed, player);
          calculateTargetPosition(player);
          flee(fElapsed);
          break;
      }
      base.update(fElapsed, player);
    }

    public void attackAndFleeCheck(float fElapsed, Player player)
    {
      // The player's value is divided by its orb count using integer division. A value of 30 over
      // 4 orbs gives 7, so an enemy of size 10 attacks from up to two screen heights away. The
      // Count > 0 test comes first and keeps the division from dividing by zero.
      if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight * 2.0f &&
        player.getOrbs().Count > 0 && player.getValue() / player.getOrbs().Count < iSize)
      {
        eTarget = AITarget.Player;
        state = AIState.Attack;
        calculateTargetPosition(player);
        return;
      }

      // Checks run in a fixed order and the first match wins: the player by orb share, then black,
      // blue, red, yellow, green, then the player nearby. It skips itself among the blacks.
      for (int i = 0; i < lBlackAI.Count; i++)
      {
        // Blacks, blues and greens count within half a screen height, reds and yellows only within
        // a quarter.
        if (lBlackAI[i] != this && Vector2.Distance(calculateTargetPosition(AITarget.Black, i), vPosition) < GameHelper.ScreenHeight / 2.0f)
        {
          // Picks a target under a quarter of its own size, so size 40 takes anything below 10.
          // Other blacks and greens are also picked once the player's value passes 20. Blues, reds
          // and yellows are also picked once their own size passes 20. Dead enemies are not
          // skipped by this check.
          if (lBlackAI[i].getSize() < iSize * 0.25f || player.getValue() > iPlayerLevels[2])
          {
            iTarget = i;
            eTarget = AITarget.Black;
            state = AIState.Attack;
            calculateTargetPosition(player);
            return;
          }
        }
      }

      for (int i = 0; i < lBlueAI.Count; i++)
      {
        if (Vector2.Distance(calculateTargetPosition(AITarget.Blue, i), vPosition) < GameHelper.ScreenHeight / 2.0f)
        {
          if (lBlueAI[i].getSize() < iSize * 0.25f || lBlueAI[i].getSize() > iPlayerLevels[2])
          {
            iTarget = i;
            eTarget = AITarget.Blue;
            state = AIState.Attack;
            calculateTargetPosition(player);
            return;
          }
        }
      }

      for (int i = 0; i < lRedAI.Count; i++)
      {
        if (Vector2.Distance(calculateTargetPosition(AITarget.Red, i), vPosition) < GameHelper.ScreenHeight / 4.0f)
        {
          if (lRedAI[i].getSize() < iSize * 0.25f || lRedAI[i].getSize() > iPlayerLevels[2])
          {
            iTarget = i;
            eTarget = AITarget.Red;
            state = AIState.Attack;
            calculateTargetPosition(player);
            return;
          }
        }
      }

      for (int i = 0; i < lYellowAI.Count; i++)
      {
        if (Vector2.Distance(calculateTargetPosition(AITarget.Yellow, i), vPosition) < GameHelper.ScreenHeight / 4.0f)
        {
          if (lYellowAI[i].getSize() < iSize * 0.25f || lYellowAI[i].getSize() > iPlayerLevels[2])
          {
            iTarget = i;
            eTarget = AITarget.Yellow;
            state = AIState.Attack;
            calculateTargetPosition(player);
            return;
          }
        }
      }

      for (int i = 0; i < lGreenAI.Count; i++)
      {
        if (Vector2.Distance(calculateTargetPosition(AITarget.Green, i), vPosition) < GameHelper.ScreenHeight / 2.0f)
        {
          if (lGreenAI[i].getSize() < iSize * 0.25f || player.getValue() > iPlayerLevels[2])
          {
            iTarget = i;
            eTarget = AITarget.Green;
            state = AIState.Attack;
            calculateTargetPosition(player);
            return;
          }
        }
      }

      if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight / 2.0f)
      {
        if (player.getValue() < iSize * 0.25f || player.getValue() > iPlayerLevels[2])
        {
          eTarget = AITarget.Player;
          state = AIState.Attack;
          calculateTargetPosition(player);
          return;
        }
      }

      // Nothing matched, so it wanders toward its current point.
      state = AIState.Wander;
    }
  }
}
