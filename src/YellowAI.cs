/*
 * A yellow AI is a BaseAI whose behaviour is a three-state machine of Wander, Attack and Flee.
 * Each update first runs attackAndFleeCheck, which chooses the state and the target from the
 * player and from the other AIs reached through the shared colour lists, then does the work of
 * that state, then runs the base update. Flee decisions are checked before most attack decisions,
 * so a larger entity nearby takes priority over weaker prey.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Linq;
using System;

namespace NorreNia {
    public class YellowAI : BaseAI{

        /// <summary>
        /// Sets position, textures, size and type, then runs the base initialise() with those
        /// fields already filled in.
        /// </summary>
        public void initialise(Vector2 startpos, Texture2D[] bg, int size) {
            tBackground = bg;
            sBG.initialise(bg[0]);
            sBG.setPosition(startpos);
            vPosition = startpos;
            iSize = size;
            type = AIType.Yellow;
            initialise();
        }

        public void update(float fElapsed, Player player) {
            // Every state calls attackAndFleeCheck first, so the state can change and the rest of
            // the case still runs with the old branch this frame.
            switch (state) {
                case AIState.Wander:
                    attackAndFleeCheck(fElapsed, player);
                    // Once within 40 units of the current waypoint, a new one is picked within 600
                    // units of the current position on each axis.
                    if (Vector2.Distance(vTargetPosition, vPosition) < 40) {
                        vTargetPosition = new Vector2(Rand.Next((int)vPosition.X - 600, (int)vPosition.X + 600), Rand.Next((int)vPosition.Y - 600, (int)vPosition.Y + 600));
                    }
                    attack(fElapsed);
                    break;
                case AIState.Attack:
                    attackAndFleeCheck(fElapsed, player);
                    attack(fElapsed);
                    // Reaching the target switches to Flee: within 150 units when the gun is
                    // enabled, otherwise within 10.
                    if ((bEnableGun && Vector2.Distance(vTargetPosition, vPosition) < 150) ||
                        (!bEnableGun && Vector2.Distance(vTargetPosition, vPosition) < 10)) {
                        state = AIState.Flee;
                    }
                    break;
                case AIState.Flee:
                    attackAndFleeCheck(fElapsed, player);
                    calculateTargetPosition(player);
                    flee(fElapsed);
                    break;
                default:
                    break;
            }
            base.update(fElapsed, player);
        }

       /// <summary>
       /// Sets state, eTarget and, for AI targets, iTarget, by rules tried in order; the first rule
       /// that matches returns. If none matches, the state falls back to Wander.
       /// </summary>
       public void attackAndFleeCheck(float fElapsed, Player player) {

           // First rule, over twice the screen height: attack a player who has at least one orb
           // and whose value per orb is below this AI's size; value 60 over 3 orbs gives 20, so a
           // size-25 yellow attacks. The count test comes first and stops the division when there
           // are no orbs.
           if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight * 2 && player.getOrbs().Count > 0 && player.getValue()/player.getOrbs().Count < iSize) {
               eTarget = AITarget.Player;
               state = AIState.Attack;
               calculateTargetPosition(player);
               return;
           } else {
               // Next, flee from the first AI larger than this one within half a screen height,
               // checked by colour in the order black, red, blue, yellow, green.
               for (int i = 0; i < lBlackAI.Count; i++) {
                   if (Vector2.Distance(calculateTargetPosition(AITarget.Black, i), vPosition) < GameHelper.ScreenHeight / 2 && lBlackAI[i].getSize() > iSize) {
                       iTarget = i;
                       eTarget = AITarget.Black;
                       state = AIState.Flee;
                       calculateTargetPosition(player);
                       return;
                   }
               }
               for (int i = 0; i < lRedAI.Count; i++) {
                   if (Vector2.Distance(calculateTargetPosition(AITarget.Red, i), vPosition) < GameHelper.ScreenHeight / 2 && lRedAI[i].getSize() > iSize) {
                       iTarget = i;
                       eTarget = AITarget.Red;
                       state = AIState.Flee;
                       calculateTargetPosition(player);
                       return;
                   }
               }
               for (int i = 0; i < lBlueAI.Count; i++) {
                   if (Vector2.Distance(calculateTargetPosition(AITarget.Blue, i), vPosition) < GameHelper.ScreenHeight / 2 && lBlueAI[i].getSize() > iSize) {
                       iTarget = i;
                       eTarget = AITarget.Blue;
                       state = AIState.Flee;
                       calculateTargetPosition(player);
                       return;
                   }
               }
               for (int i = 0; i < lYellowAI.Count; i++) {
                   // A yellow AI is in its own list, so it skips itself here.
                   if (lYellowAI[i] != this && Vector2.Distance(calculateTargetPosition(AITarget.Yellow, i), vPosition) < GameHelper.ScreenHeight / 2 && lYellowAI[i].getSize() > iSize) {
                       iTarget = i;
                       eTarget = AITarget.Yellow;
                       state = AIState.Flee;
                       calculateTargetPosition(player);
                       return;
                   }
               }
               for (int i = 0; i < lGreenAI.Count; i++) {
                   if (Vector2.Distance(calculateTargetPosition(AITarget.Green, i), vPosition) < GameHelper.ScreenHeight / 2 && lGreenAI[i].getSize() > iSize) {
                       iTarget = i;
                       eTarget = AITarget.Green;
                       state = AIState.Flee;
                       calculateTargetPosition(player);
                       return;
                   }
               }
               // Then flee from a nearby player whose value exceeds this AI's size.
               if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight / 2 && player.getValue() > iSize) {
                   eTarget = AITarget.Player;
                   state = AIState.Flee;
                   calculateTargetPosition(player);
                   return;
               }
           }

           // Attack rules start here, after every flee rule has failed: first the player, when
           // nearby and either below 80 percent of this AI's size or above iPlayerLevels[2]; for
           // size 50, a value under 40 qualifies.
           if (Vector2.Distance(player.getPosition(), vPosition) < GameHelper.ScreenHeight / 2) {
               if (player.getValue() < iSize * 0.8f || player.getValue() > iPlayerLevels[2]) {
                   eTarget = AITarget.Player;
                   state = AIState.Attack;
                   calculateTargetPosition(player);
                   return;
               }
           }
           // Then green, blue and red AIs within half a screen height, each list in index order,
           // using the size tests written in each condition.
           for (int i = 0; i < lGreenAI.Count; i++) {
               if (Vector2.Distance(calculateTargetPosition(AITarget.Green, i), vPosition) < GameHelper.ScreenHeight / 2) {
                   if (lGreenAI[i].getSize() < iSize * 0.8f || player.getValue() > iPlayerLevels[2]) {
                       iTarget = i;
                       eTarget = AITarget.Green;
                       state = AIState.Attack;
                       calculateTargetPosition(player);
                       return;
                   }
               }
           }
           for (int i = 0; i < lBlueAI.Count; i++) {
               if (Vector2.Distance(calculateTargetPosition(AITarget.Blue, i), vPosition) < GameHelper.ScreenHeight / 2) {
                   if (lBlueAI[i].getSize() < iSize * 0.8f || lBlueAI[i].getSize() > iPlayerLevels[2]) {
                       iTarget = i;
                       eTarget = AITarget.Blue;
                       state = AIState.Attack;
                       calculateTargetPosition(player);
                       return;
                   }
               }
           }
           for (int i = 0; i < lRedAI.Count; i++) {
               if (Vector2.Distance(calculateTargetPosition(AITarget.Red, i), vPosition) < GameHelper.ScreenHeight / 2) {
                   if (lRedAI[i].getSize() < iSize * 0.8f || lRedAI[i].getSize() > iPlayerLevels[2]) {
                       iTarget = i;
                       eTarget = AITarget.Red;
                       state = AIState.Attack;
                       calculateTargetPosition(player);
                       return;
                   }
               }
           }
           // Nothing to chase or avoid nearby, so the AI wanders.
           state = AIState.Wander;
        }
    }
}
