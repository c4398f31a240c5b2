/*
 * Drives a blue computer-controlled blob through a Wander, Attack and Flee state machine built on
 * the members it shares with BaseAI. Every case of update starts by calling attackAndFleeCheck,
 * which rescans the player and the five AI lists and overwrites state, eTarget and, for AI
 * targets, iTarget. The switch has already picked its case before that rescan, so each frame's
 * case body acts on the state decided the frame before. base.update runs last with the same
 * elapsed time and player.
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
    public class BlueAI : BaseAI
    {
        /// <summary>
        /// bg must hold at least one texture, because bg[0] is passed to sBG.initialise. The
        /// inherited initialise() is called only after iSize and type are set.
        /// </summary>
        public void initialise(Vector2 startpos, Texture2D[] bg, int size)
        {
            tBackground = bg;

            sBG.initialise(bg[0]);
            sBG.setPosition(startpos);
            vPosition = startpos;

            iSize = size;

            type = AIType.Blue;

            initialise();
        }

        public void update(float fElapsed, Player player)
        {
            switch (state)
            {
                case AIState.Wander:
                    {
                        attackAndFleeCheck(fElapsed, player);

                        // A new wander goal is picked only once the blob is within 40 units of the
                        // old one, with each axis between 600 below and 600 above the current
                        // position. A blob at (100, 200) gets X between -500 and 700 and Y between
                        // -400 and 800.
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

                        // Within 150 units of the target with the gun enabled, or 10 units without
                        // it, the state becomes Flee. The next frame's rescan overwrites it again,
                        // so this only makes that next frame run the Flee case once.
                        if ((bEnableGun && Vector2.Distance(vTargetPosition, vPosition) < 150.0f) ||
                            (!bEnableGun && (Vector2.Distance(vTargetPosition, vPosition) < 10.0f)))
                        {
                            state = AIState.Flee;
                        }

                        break;
                    }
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
        /// Rules are tried in a fixed priority order and the first match returns. Every path
        /// assigns state, so nothing from older frames survives a call.
        /// </summary>
        public void attackAndFleeCheck(float fElapsed, Player player)
        {
            // Top priority: within two screen heights, a player whose value divided by its orb
            // count is below iSize is attacked. A player of value 60 with 4 orbs gives 15, so a
            // size-30 blob attacks even with larger blobs nearby. Count > 0 is tested first, so
            // the division never sees a zero divisor.
            if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight * 2.0f && player.getOrbs().Count > 0
                && player.getValue() / player.getOrbs().Count < iSize)
            {
                eTarget = AITarget.Player;
                state = AIState.Attack;
                calculateTargetPosition(player);
                return;
            }

            // Any player within a quarter screen height is attacked whatever its size, ahead of
            // every flee rule.
            if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight / 4.0f)
            {
                eTarget = AITarget.Player;
                state = AIState.Attack;
                calculateTargetPosition(player);
                return;
            }

            // The flee rules come next. The first larger blob within half a screen height becomes
            // the flee target, scanning Black, Red, other Blue, Yellow and Green in that order.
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
                if (Vector2.Distance(calculateTargetPosition(AITarget.Red, i), vPosition) < GameHelper.ScreenHeight / 2.0f && lRedAI[i].getSize() > iSize)
                {
                    iTarget = i;
                    eTarget = AITarget.Red;
                    state = AIState.Flee;
                    calculateTargetPosition(player);
                    return;
                }
            }

            for (int i = 0; i < lBlueAI.Count; ++i)
            {
                // Skips this blob's own entry in the shared list.
                if (lBlueAI[i] != this)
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

            // A larger player within half a screen height is fled from only after the AI lists
            // found nothing larger to flee.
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
                // For iSize 30 the cut-off is 24, so value 20 is attacked, while value 27 is not
                // unless it exceeds iPlayerLevels[2].
                if (player.getValue() < iSize * 0.8f || player.getValue() > iPlayerLevels[2])
                {
                    eTarget = AITarget.Player;
                    state = AIState.Attack;
                    calculateTargetPosition(player);
                    return;
                }
            }

            // Attack loops for nearby AIs run in the order Green, Yellow, other Blue, each with
            // its own condition as written.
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

            for (int i = 0; i < lBlueAI.Count; ++i)
            {
                if (lBlueAI[i] != this)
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
            }

            // No rule matched. The Wander case itself only replaces vTargetPosition once the blob
            // is within 40 units of it.
            state = AIState.Wander;
        }
    }
}
