/*
 * Drives a red computer-controlled blob with the Wander, Attack and Flee switch used by the
 * coloured AIs. Each frame attackAndFleeCheck rescans the player and the five AI lists and
 * overwrites state, eTarget and iTarget, while the case body was picked from the previous state;
 * base.update runs last. Its rules follow BlueAI's without the quarter-screen player attack. It
 * treats other Reds as its own kind and chases Green, Blue, other Red and Yellow blobs.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace NorreNia
{
    public class RedAI : BaseAI
    {
        /// <summary>
        /// bg needs at least one texture, as bg[0] is passed to sBG.initialise. The inherited
        /// initialise() runs after iSize and type are set.
        /// </summary>
        public void initialise(Vector2 startpos, Texture2D[] bg, int size)
        {
            tBackground = bg;

            sBG.initialise(bg[0]);
            sBG.setPosition(startpos);
            vPosition = startpos;

            iSize = size;

            type = AIType.Red;

            initialise();
        }

        public void update(float fElapsed, Player player)
        {
            switch (state)
            {
                case AIState.Wander:
                    {
                        attackAndFleeCheck(fElapsed, player);

                        // The wander goal changes only within 40 units of the old one, to a point
                        // up to 600 units either way on each axis.
                        if (Vector2.Distance(vTargetPosition, vPosition) < 40)
                        {
                            vTargetPosition = new Vector2(Rand.Next((int)vPosition.X - 600, (int)vPosition.X + 600),
                                                          Rand.Next((int)vPosition.Y - 600, (int)vPosition.Y + 600));
                        }

                        attack(fElapsed);

                        break;
                    }
                case AIState.Attack:
                    {
                        attackAndFleeCheck(fElapsed, player);

                        attack(fElapsed);

                        // Close to the target, within 150 units with the gun on or 10 without it,
                        // state becomes Flee. This only chooses the case run next frame, before
                        // the rescan sets state again.
                        if ((bEnableGun && Vector2.Distance(vTargetPosition, vPosition) < 150.0f) ||
                            (!bEnableGun && (Vector2.Distance(vTargetPosition, vPosition) < 10.0f)))
                        {
                            state = AIState.Flee;
                        }

                        break;
                    }
                // The Flee case runs whenever the previous frame ended in Flee, even if the rescan
                // just switched to Attack or Wander.
                case AIState.Flee:
                    {
                        attackAndFleeCheck(fElapsed, player);

                        calculateTargetPosition(player);

                        flee(fElapsed);

                        break;
                    }
            }

            base.update(fElapsed, player);
        }

        /// <summary>
        /// Tries its rules in priority order, returning on the first match. The final line makes
        /// Wander the default, so state is always set.
        /// </summary>
        public void attackAndFleeCheck(float fElapsed, Player player)
        {
            // Top priority, even over fleeing: within two screen heights, attack a player whose
            // value per orb is below iSize. A player of value 90 with 3 orbs gives 30, so a
            // size-40 blob attacks it. The orb count is tested first, so the division never has a
            // zero divisor.
            if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight * 2.0f && player.getOrbs().Count > 0
                    && player.getValue() / player.getOrbs().Count < iSize)
            {
                eTarget = AITarget.Player;
                state = AIState.Attack;
                calculateTargetPosition(player);
                return;
            }

            // Flees from the first larger blob within half a screen height, scanning Black, other
            // Red, Blue, Yellow and Green in that order.
            for (int i = 0; i < lBlackAI.Count; ++i)
            {
                if (Vector2.Distance(calculateTargetPosition(AITarget.Black, i), vPosition) < GameHelper.ScreenHeight / 2.0f && lBlackAI[i].getSize() > iSize)
                {
                    iTarget = i;
                    eTarget = AITarget.Black;
                    state = AIState.Flee;
                    calculateTargetPosition(player);
                    return;
                }
            }

            for (int i = 0; i < lRedAI.Count; ++i)
            {
                // Skips its own entry in the shared red list, here and in the red attack loop.
                if (lRedAI[i] != this)
                {
                    if (Vector2.Distance(calculateTargetPosition(AITarget.Red, i), vPosition) < GameHelper.ScreenHeight / 2.0f && lRedAI[i].getSize() > iSize)
                    {
                        iTarget = i;
                        eTarget = AITarget.Red;
                        state = AIState.Flee;
                        calculateTargetPosition(player);
                        return;
                    }
                }
            }

            for (int i = 0; i < lBlueAI.Count; ++i)
            {
                if (Vector2.Distance(calculateTargetPosition(AITarget.Blue, i), vPosition) < GameHelper.ScreenHeight / 2.0f && lBlueAI[i].getSize() > iSize)
                {
                    iTarget = i;
                    eTarget = AITarget.Blue;
                    state = AIState.Flee;
                    calculateTargetPosition(player);
                    return;
                }
            }

            for (int i = 0; i < lYellowAI.Count; ++i)
            {
                if (Vector2.Distance(calculateTargetPosition(AITarget.Yellow, i), vPosition) < GameHelper.ScreenHeight / 2.0f && lYellowAI[i].getSize() > iSize)
                {
                    iTarget = i;
                    eTarget = AITarget.Yellow;
                    state = AIState.Flee;
                    calculateTargetPosition(player);
                    return;
                }
            }

            for (int i = 0; i < lGreenAI.Count; ++i)
            {
                if (Vector2.Distance(calculateTargetPosition(AITarget.Green, i), vPosition) < GameHelper.ScreenHeight / 2.0f && lGreenAI[i].getSize() > iSize)
                {
                    iTarget = i;
                    eTarget = AITarget.Green;
                    state = AIState.Flee;
                    calculateTargetPosition(player);
                    return;
                }
            }

            // A larger nearby player is fled from only when no larger AI was found.
            if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight / 2.0f && player.getValue() > iSize)
            {
                eTarget = AITarget.Player;
                state = AIState.Flee;
                calculateTargetPosition(player);
                return;
            }

            if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight / 2.0f)
            {
                // A nearby player is attacked when below 80% of iSize or above iPlayerLevels[2].
                // For iSize 50 the cut-off is 40, so value 35 is attacked and value 45 is not
                // unless it passes iPlayerLevels[2].
                if (player.getValue() < iSize * 0.8f || player.getValue() > iPlayerLevels[2])
                {
                    eTarget = AITarget.Player;
                    state = AIState.Attack;
                    calculateTargetPosition(player);
                    return;
                }
            }

            // Attack loops for nearby AIs run in the order Green, Blue, other Red, Yellow, each
            // with the condition written in it. iTarget records the list index of the match.
            for (int i = 0; i < lGreenAI.Count; ++i)
            {
                if (Vector2.Distance(calculateTargetPosition(AITarget.Green, i), vPosition) < GameHelper.ScreenHeight / 2.0f)
                {
                    if (lGreenAI[i].getSize() < iSize * 0.8f || player.getValue() > iPlayerLevels[2])
                    {
                        iTarget = i;
                        eTarget = AITarget.Green;
                        state = AIState.Attack;
                        calculateTargetPosition(player);
                        return;
                    }
                }
            }

            for (int i = 0; i < lBlueAI.Count; ++i)
            {
                if (Vector2.Distance(calculateTargetPosition(AITarget.Blue, i), vPosition) < GameHelper.ScreenHeight / 2.0f)
                {
                    if (lBlueAI[i].getSize() < iSize * 0.8f || lBlueAI[i].getSize() > iPlayerLevels[2])
                    {
                        iTarget = i;
                        eTarget = AITarget.Blue;
                        state = AIState.Attack;
                        calculateTargetPosition(player);
                        return;
                    }
                }
            }

            for (int i = 0; i < lRedAI.Count; ++i)
            {
                if (lRedAI[i] != this)
                {
                    if (Vector2.Distance(calculateTargetPosition(AITarget.Red, i), vPosition) < GameHelper.ScreenHeight / 2.0f)
                    {
                        if (lRedAI[i].getSize() < iSize * 0.8f || lRedAI[i].getSize() > iPlayerLevels[2])
                        {
                            iTarget = i;
                            eTarget = AITarget.Red;
                            state = AIState.Attack;
                            calculateTargetPosition(player);
                            return;
                        }
                    }
                }
            }

            for (int i = 0; i < lYellowAI.Count; ++i)
            {
                if (Vector2.Distance(calculateTargetPosition(AITarget.Yellow, i), vPosition) < GameHelper.ScreenHeight / 2.0f)
                {
                    if (lYellowAI[i].getSize() < iSize * 0.8f || lYellowAI[i].getSize() > iPlayerLevels[2])
                    {
                        iTarget = i;
                        eTarget = AITarget.Yellow;
                        state = AIState.Attack;
                        calculateTargetPosition(player);
                        return;
                    }
                }
            }

            // Reached only when no rule matched. The Wander case itself then replaces
            // vTargetPosition only once the blob comes within 40 units of it.
            state = AIState.Wander;
        }
    }
}
