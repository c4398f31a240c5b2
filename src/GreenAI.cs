/*
 * Drives a green computer-controlled blob with the same Wander, Attack and Flee switch as the
 * other coloured AIs, but with a far more cautious choice of targets. Each frame
 * attackAndFleeCheck rescans the player and the five AI lists and overwrites state, eTarget and
 * iTarget. The case chosen before that rescan then runs, followed by base.update. Unlike BlueAI it
 * has no quarter-screen attack on the player. Apart from the orb-average rule, it attacks only the
 * player or other Greens, and only when they are below 5% of its own size.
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
    public class GreenAI : BaseAI
    {
        /// <summary>
        /// bg must contain at least one texture, because bg[0] is passed to sBG.initialise. The
        /// inherited initialise() runs after iSize and type are set.
        /// </summary>
        public void initialise(Vector2 startpos, Texture2D[] bg, int size)
        {
            tBackground = bg;

            sBG.initialise(bg[0]);
            sBG.setPosition(startpos);
            vPosition = startpos;

            iSize = size;

            type = AIType.Green;

            initialise();
        }

        public void update(float fElapsed, Player player)
        {
            switch (state)
            {
                case AIState.Wander:
                    {
                        attackAndFleeCheck(fElapsed, player);

                        // The random wander goal lies within 600 units per axis of the current
                        // position and is picked only after coming within 40 units of the previous
                        // goal.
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

                        // Within 150 units of the target with the gun enabled, or 10 without it,
                        // the blob turns to Flee for the next frame's case.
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
        /// Rules are tested in priority order and the first match returns. Every path assigns
        /// state, so the state from earlier frames never carries over.
        /// </summary>
        public void attackAndFleeCheck(float fElapsed, Player player)
        {
            // Even this cautious blob attacks a player within two screen heights whose value per
            // orb is below iSize. The orb count is checked first, so the division is never by
            // zero.
            if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight * 2.0f && player.getOrbs().Count > 0
                && player.getValue() / player.getOrbs().Count < iSize)
            {
                eTarget = AITarget.Player;
                state = AIState.Attack;
                calculateTargetPosition(player);
                return;
            }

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

            // Larger Greens are fled from, skipping this blob's own entry.
            for (int i = 0; i < lGreenAI.Count; ++i)
            {
                if (lGreenAI[i] != this)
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
            }

            if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight / 2.0f && player.getValue() > iSize)
            {
                eTarget = AITarget.Player;
                state = AIState.Flee;
                calculateTargetPosition(player);
                return;
            }

            // A nearby player is only attacked when its value is under 5% of iSize. With iSize 200
            // the limit is 10, so a player of value 9 is chased and one of value 10 is not.
            if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight / 2.0f && player.getValue() < iSize * 0.05f)
            {
                eTarget = AITarget.Player;
                state = AIState.Attack;
                calculateTargetPosition(player);
                return;
            }

            // Other Greens under 5% of iSize within half a screen height are the last attack
            // choice. There are no attack rules for Black, Red, Blue or Yellow.
            for (int i = 0; i < lGreenAI.Count; ++i)
            {
                if (lGreenAI[i] != this)
                {
                    if (Vector2.Distance(calculateTargetPosition(AITarget.Green, i), vPosition) < GameHelper.ScreenHeight / 2.0f && lGreenAI[i].getSize() < iSize * 0.05f)
                    {
                        iTarget = i;
                        eTarget = AITarget.Green;
                        state = AIState.Attack;
                        calculateTargetPosition(player);
                        return;
                    }
                }
            }

            // Wander is the default when no rule matches.
            state = AIState.Wander;
        }
    }
}
