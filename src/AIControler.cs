/*
 * Keeps all AI-driven entities of the five colours in static lists and drives them each frame.
 * addAI builds an AI, gives it all five lists and appends it to its colour's list. update applies
 * player bullet hits, steps each AI and drops the dead ones; the render methods and renderHud draw
 * them in the world, full screen or as minimap markers. AIs refer to one another by colour plus
 * list index, so every removal goes through removeAIID to renumber or release those references.
 * initialise must run before addAI, and menuUpdate takes the place of update where dead AIs are to
 * be respawned.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;
using System.Collections.Generic;

namespace NorreNia {
    public static class AIControler {

        /// <summary>
        /// One list per colour, holding only live AIs; an AI's position in its list is the ID other
        /// AIs store when they target it, so entries are removed only together with a removeAIID
        /// call.
        /// </summary>
        private static List<BlueAI> lBlueAI = new List<BlueAI>();
        private static List<RedAI> lRedAI = new List<RedAI>();
        private static List<BlackAI> lBlackAI = new List<BlackAI>();
        private static List<YellowAI> lYellowAI = new List<YellowAI>();
        private static List<GreenAI> lGreenAI = new List<GreenAI>();

        /// <summary>
        /// Texture arrays per colour, stored as given and passed unchanged to every AI of that
        /// colour that addAI creates.
        /// </summary>
        private static Texture2D[] bgBlue;
        private static Texture2D[] bgRed;
        private static Texture2D[] bgBlack;
        private static Texture2D[] bgYellow;
        private static Texture2D[] bgGreen;

        /// <summary>
        /// Must be called before addAI: until then these arrays are null, and YellowAI.initialise
        /// reads element 0 of the array it receives.
        /// </summary>
        static public void initialise(Texture2D[] blue, Texture2D[] red, Texture2D[] black, Texture2D[] yellow, Texture2D[] green) {
            bgBlue = blue;
            bgRed = red;
            bgBlack = black;
            bgYellow = yellow;
            bgGreen = green;
        }

        /// <summary>
        /// Empties all five lists but keeps the textures, so addAI works straight after; AIs added
        /// later get IDs counting from 0 again.
        /// </summary>
        static public void clear() {
            lBlackAI.Clear();
            lBlueAI.Clear();
            lGreenAI.Clear();
            lRedAI.Clear();
            lYellowAI.Clear();
        }

        /// <summary>
        /// The new AI is appended last, so its ID is the list's count before the Add. An AIType
        /// with no matching case adds nothing.
        /// </summary>
        static public void addAI(NorreNia.AIType type, Vector2 startpos, int size) {
            switch (type) {
                case AIType.Blue:
                    BlueAI blueAI = new BlueAI();
                    // All five static lists are passed by ref, so the AI can look up other AIs by
                    // colour and index, as YellowAI's target checks do.
                    blueAI.setList(ref lBlueAI, ref lRedAI, ref lBlackAI, ref lYellowAI, ref lGreenAI);
                    blueAI.initialise(startpos, bgBlue, size);
                    lBlueAI.Add(blueAI);
                    break;
                case AIType.Red:
                    RedAI redAI = new RedAI();
                    redAI.setList(ref lBlueAI, ref lRedAI, ref lBlackAI, ref lYellowAI, ref lGreenAI);
                    redAI.initialise(startpos, bgRed, size);
                    lRedAI.Add(redAI);
                    break;
                case AIType.Black:
                    BlackAI blackAI = new BlackAI();
                    blackAI.setList(ref lBlueAI, ref lRedAI, ref lBlackAI, ref lYellowAI, ref lGreenAI);
                    blackAI.initialise(startpos, bgBlack, size);
                    lBlackAI.Add(blackAI);
                    break;
                case AIType.Yellow:
                    YellowAI yellowAI = new YellowAI();
                    yellowAI.setList(ref lBlueAI, ref lRedAI, ref lBlackAI, ref lYellowAI, ref lGreenAI);
                    yellowAI.initialise(startpos, bgYellow, size);
                    lYellowAI.Add(yellowAI);
                    break;
                case AIType.Green:
                    GreenAI greenAI = new GreenAI();
                    greenAI.setList(ref lBlueAI, ref lRedAI, ref lBlackAI, ref lYellowAI, ref lGreenAI);
                    greenAI.initialise(startpos, bgGreen, size);
                    lGreenAI.Add(greenAI);
                    break;
            }
        }

        /// <summary>
        /// For each colour, player bullets are tested against each AI first, then the AI is
        /// updated, then it is removed if dead. Blue AIs are only updated and checked for death;
        /// the other four colours also go through the bullet loop.
        /// </summary>
        static public void update(float fElapsed, Player player) {
            for (int i = 0; i < lBlueAI.Count; i++) {
                lBlueAI[i].update(fElapsed, player);
                if (lBlueAI[i].isDead()) {
                    removeAIID(AITarget.Blue, i);
                    // RemoveAt shifts the next AI down into slot i, so i is stepped back to visit
                    // that AI on the next pass instead of skipping it.
                    lBlueAI.RemoveAt(i); i--;
                }
            }
            for (int i = 0; i < lRedAI.Count; i++) {
                // The bullet count is re-read each pass, and the bullet loop runs in full for
                // every AI, so one bullet may be tested against several AIs until it is marked
                // dead.
                for (int j = 0; j < BulletController.getPlayerBulletCount(); j++) {
                    // Both the sprite overlap and the alive flag must hold: bullets already spent
                    // stay in the bullet list with the flag cleared and are passed over here.
                    if (Collision2D.SpriteCollision(lRedAI[i].getSprite(), BulletController.getPlayerBulletSprite(j)) && BulletController.getPlayerBullet(j).isAlive()) {
                        Bullet bullet = BulletController.getPlayerBullet(j);
                            // A hit only hurts the AI when the player's total value is at least
                            // the AI's size. Example: total 40, size 30, damage 12 gives 5 orbs
                            // and leaves size 18; with total 20 the player loses 1 orb and the
                            // size stays 30.
                            if (player.getTotalValue() >= lRedAI[i].getSize()) {
                                // Damage equal to or above the size sets it to 0 instead of
                                // subtracting, so the size never goes negative; size 30 and damage
                                // 35 give 0.
                                if (bullet.getDamage() >= lRedAI[i].getSize()) {              
                                    PlayerController.addOrbs(5);
                                    lRedAI[i].setSize(0);
                                } else {
                                    PlayerController.addOrbs(5);
                                    lRedAI[i].setSize(lRedAI[i].getSize() - bullet.getDamage());
                                }
                           } else {
                                // The player loses one orb when too weak, yet the bullet is still
                                // used up below.
                                PlayerController.addOrbs(-1);
                           }
                        // Marking the bullet dead keeps it from hitting another AI later in this
                        // frame or again in the next.
                        bullet.setAlive(false);
                    }
                }
                // The AI is updated and tested for death only after this frame's hits have changed
                // its size.
                lRedAI[i].update(fElapsed, player);
                if (lRedAI[i].isDead()) {
                    // References to this index are fixed before the AI leaves the list; the index
                    // is still the one other AIs stored.
                    removeAIID(AITarget.Red, i);
                    lRedAI.RemoveAt(i); i--;
                }
            }
            // Black AIs follow the same hit, update and removal rules as red ones.
            for (int i = 0; i < lBlackAI.Count; i++) {
                for (int j = 0; j < BulletController.getPlayerBulletCount(); j++) {
                    if (Collision2D.SpriteCollision(lBlackAI[i].getSprite(), BulletController.getPlayerBulletSprite(j)) && BulletController.getPlayerBullet(j).isAlive()) {
                        Bullet bullet = BulletController.getPlayerBullet(j);
                            if (player.getTotalValue() >= lBlackAI[i].getSize()) {
                                if (bullet.getDamage() >= lBlackAI[i].getSize()) {              
                                    PlayerController.addOrbs(5);
                                    lBlackAI[i].setSize(0);
                                } else {
                                    PlayerController.addOrbs(5);
                                    lBlackAI[i].setSize(lBlackAI[i].getSize() - bullet.getDamage());
                                }
                           } else {
                                PlayerController.addOrbs(-1);
                           }
                        bullet.setAlive(false);
                    }
                }
                lBlackAI[i].update(fElapsed, player);
                if (lBlackAI[i].isDead()) {
                    removeAIID(AITarget.Black, i);
                    lBlackAI.RemoveAt(i); i--;
                }
            }
            // Yellow AIs follow the same hit, update and removal rules as red ones.
            for (int i = 0; i < lYellowAI.Count; i++) {
                for (int j = 0; j < BulletController.getPlayerBulletCount(); j++) {
                    if (Collision2D.SpriteCollision(lYellowAI[i].getSprite(), BulletController.getPlayerBulletSprite(j)) && BulletController.getPlayerBullet(j).isAlive()) {
                        Bullet bullet = BulletController.getPlayerBullet(j);
                            if (player.getTotalValue() >= lYellowAI[i].getSize()) {
                                if (bullet.getDamage() >= lYellowAI[i].getSize()) {
                                    PlayerController.addOrbs(5);
                                    lYellowAI[i].setSize(0);
                                } else {
                                    PlayerController.addOrbs(5);
                                    lYellowAI[i].setSize(lYellowAI[i].getSize() - bullet.getDamage());
                                }
                            } else {
                                PlayerController.addOrbs(-1);
                            }
                        bullet.setAlive(false);
                    }
                }
                lYellowAI[i].update(fElapsed, player);
                if (lYellowAI[i].isDead()) {
                    removeAIID(AITarget.Yellow, i);
                    lYellowAI.RemoveAt(i); i--;
                }
            }
            // Green AIs follow the same hit, update and removal rules as red ones.
            for (int i = 0; i < lGreenAI.Count; i++) {
                for (int j = 0; j < BulletController.getPlayerBulletCount(); j++) {
                    if (Collision2D.SpriteCollision(lGreenAI[i].getSprite(), BulletController.getPlayerBulletSprite(j)) && BulletController.getPlayerBullet(j).isAlive()) {
                        Bullet bullet = BulletController.getPlayerBullet(j);
                            if (player.getTotalValue() >= lGreenAI[i].getSize()) {
                                if (bullet.getDamage() >= lGreenAI[i].getSize()) {              
                                    PlayerController.addOrbs(5);
                                    lGreenAI[i].setSize(0);
                                } else {
                                    PlayerController.addOrbs(5);
                                    lGreenAI[i].setSize(lGreenAI[i].getSize() - bullet.getDamage());
                                }
                           } else {
                                PlayerController.addOrbs(-1);
                           }
                        bullet.setAlive(false);
                    }
                }
                lGreenAI[i].update(fElapsed, player);
                if (lGreenAI[i].isDead()) {
                    removeAIID(AITarget.Green, i);
                    lGreenAI.RemoveAt(i); i--;
                }
            }
        }

        /// <summary>
        /// Draws every AI through the camera, colour by colour in the fixed order blue, red, black,
        /// yellow, green.
        /// </summary>
        static public void render(SpriteBatch batch, Camera2D cam) {
            for (int i = 0; i < lBlueAI.Count; i++) {
                lBlueAI[i].render(batch, cam);
            }
            for (int i = 0; i < lRedAI.Count; i++) {
                lRedAI[i].render(batch, cam);
            }
            for (int i = 0; i < lBlackAI.Count; i++) {
                lBlackAI[i].render(batch, cam);
            }
            for (int i = 0; i < lYellowAI.Count; i++) {
                lYellowAI[i].render(batch, cam);
            }
            for (int i = 0; i < lGreenAI.Count; i++) {
                lGreenAI[i].render(batch, cam);
            }
        }

        /// <summary>
        /// Keeps stored targets valid when the AI of kind type at index id is about to be removed.
        /// Targets of that kind with a higher index drop by one to match the shift RemoveAt makes;
        /// targets pointing at id itself are released. The dying AI is still in its list during
        /// this pass, so its own target may be changed as well.
        /// </summary>
        static private void removeAIID(AITarget type, int id){
            for (int i = 0; i < lBlueAI.Count; i++) {
                // Example: red AIs at 0, 1 and 2, red 1 dies; an AI targeting red 2 now stores 1,
                // which is where that AI sits after RemoveAt.
                if (lBlueAI[i].getTarget() == type && lBlueAI[i].getTargetID() > id) {
                    lBlueAI[i].setTargetID(lBlueAI[i].getTargetID() - 1);
                } else if (lBlueAI[i].getTarget() == type && lBlueAI[i].getTargetID() == id){
                    lBlueAI[i].setState(AIState.Wander);
                    lBlueAI[i].setTargetID(0);
                    lBlueAI[i].setTarget(AITarget.Player);
                }
            }
            for (int i = 0; i < lRedAI.Count; i++) {
                if (lRedAI[i].getTarget() == type && lRedAI[i].getTargetID() > id) {
                    lRedAI[i].setTargetID(lRedAI[i].getTargetID() - 1);
                } else if (lRedAI[i].getTarget() == type && lRedAI[i].getTargetID() == id) {
                    lRedAI[i].setState(AIState.Wander);
                    lRedAI[i].setTargetID(0);
                    lRedAI[i].setTarget(AITarget.Player);
                }
            }
            for (int i = 0; i < lBlackAI.Count; i++) {
                if (lBlackAI[i].getTarget() == type && lBlackAI[i].getTargetID() > id) {
                    lBlackAI[i].setTargetID(lBlackAI[i].getTargetID() - 1);
                } else if (lBlackAI[i].getTarget() == type && lBlackAI[i].getTargetID() == id) {
                    lBlackAI[i].setState(AIState.Wander);
                    lBlackAI[i].setTargetID(0);
                    lBlackAI[i].setTarget(AITarget.Player);
                }
            }
            for (int i = 0; i < lYellowAI.Count; i++) {
                if (lYellowAI[i].getTarget() == type && lYellowAI[i].getTargetID() > id) {
                    lYellowAI[i].setTargetID(lYellowAI[i].getTargetID() - 1);
                } else if (lYellowAI[i].getTarget() == type && lYellowAI[i].getTargetID() == id) {
                    lYellowAI[i].setState(AIState.Wander);
                    lYellowAI[i].setTargetID(0);
                    lYellowAI[i].setTarget(AITarget.Player);
                }
            }
            for (int i = 0; i < lGreenAI.Count; i++) {
                if (lGreenAI[i].getTarget() == type && lGreenAI[i].getTargetID() > id) {
                    lGreenAI[i].setTargetID(lGreenAI[i].getTargetID() - 1);
                } else if (lGreenAI[i].getTarget() == type && lGreenAI[i].getTargetID() == id) {
                    lGreenAI[i].setState(AIState.Wander);
                    lGreenAI[i].setTargetID(0);
                    lGreenAI[i].setTarget(AITarget.Player);
                }
            }
        }

        /// <summary>
        /// Draws one minimap marker per red, black, yellow and green AI, moving the same sprite
        /// before each draw; blue AIs get no marker.
        /// </summary>
        static public void renderHud(SpriteBatch batch, Sprite sprite, Sprite sMap) {
            for (int i = 0; i < lRedAI.Count; i++) {
                // World coordinates from -2500 to 2500 are shifted to 0..5000 and scaled to 0..1
                // of the map size. Example: with a 200 by 200 map, world (1250, -1250) becomes
                // (0.75, 0.25) and sits 150 right and 50 down from the map's position.
                sprite.setPosition(sMap.getPosition() + ((lRedAI[i].getPosition() + new Vector2(2500f, 2500f)) / 5000f * new Vector2(sMap.getWidth(), sMap.getHeight())));
                sprite.render(batch);
            }
            for (int i = 0; i < lBlackAI.Count; i++) {
                sprite.setPosition(sMap.getPosition() + ((lBlackAI[i].getPosition() + new Vector2(2500f, 2500f)) / 5000f * new Vector2(sMap.getWidth(), sMap.getHeight())));
                sprite.render(batch);
            }
            for (int i = 0; i < lYellowAI.Count; i++) {
                sprite.setPosition(sMap.getPosition() + ((lYellowAI[i].getPosition() + new Vector2(2500f, 2500f)) / 5000f * new Vector2(sMap.getWidth(), sMap.getHeight())));
                sprite.render(batch);
            }
            for (int i = 0; i < lGreenAI.Count; i++) {
                sprite.setPosition(sMap.getPosition() + ((lGreenAI[i].getPosition() + new Vector2(2500f, 2500f)) / 5000f * new Vector2(sMap.getWidth(), sMap.getHeight())));
                sprite.render(batch);
            }

        }
        //non camera centered full screen render
        static public void render(SpriteBatch batch) {
            // Same colour order as the camera render, drawing each AI with its own render(batch).
            for (int i = 0; i < lBlueAI.Count; i++) {
                lBlueAI[i].render(batch);
            }
            for (int i = 0; i < lRedAI.Count; i++) {
                lRedAI[i].render(batch);
            }
            for (int i = 0; i < lBlackAI.Count; i++) {
                lBlackAI[i].render(batch);
            }
            for (int i = 0; i < lYellowAI.Count; i++) {
                lYellowAI[i].render(batch);
            }
            for (int i = 0; i < lGreenAI.Count; i++) {
                lGreenAI[i].render(batch);
            }
        }

        /// <summary>
        /// Steps every AI, with no bullet checks, and replaces each dead one by a new AI of the
        /// same colour. Positions are drawn from -1500 to 1500 on each axis and sizes from 10 to
        /// 80, so the number of AIs of each colour stays the same.
        /// </summary>
        static public void menuUpdate(float fElapsed, Player player) {
            for (int i = 0; i < lBlueAI.Count; i++) {
                lBlueAI[i].update(fElapsed, player);
                if (lBlueAI[i].isDead()) {
                    removeAIID(AITarget.Blue, i);
                    lBlueAI.RemoveAt(i); i--;
                    // The replacement is appended after removeAIID and RemoveAt have run, so it
                    // takes the last index and is reached and updated later in this same loop.
                    addAI(AIType.Blue, new Vector2(Rand.Next(-1500, 1500), Rand.Next(-1500, 1500)), Rand.Next(10, 80));
                }
            }

            for (int i = 0; i < lRedAI.Count; i++) {
               lRedAI[i].update(fElapsed, player);
               if (lRedAI[i].isDead()) {
                    removeAIID(AITarget.Red, i);
                    lRedAI.RemoveAt(i); i--;
                    addAI(AIType.Red, new Vector2(Rand.Next(-1500, 1500), Rand.Next(-1500, 1500)), Rand.Next(10, 80));
               }
            }
            for (int i = 0; i < lBlackAI.Count; i++) {
                lBlackAI[i].update(fElapsed, player);
                if (lBlackAI[i].isDead()) {
                    removeAIID(AITarget.Black, i);
                    lBlackAI.RemoveAt(i); i--;
                    addAI(AIType.Black, new Vector2(Rand.Next(-1500, 1500), Rand.Next(-1500, 1500)), Rand.Next(10, 80));
                }
            }
            for (int i = 0; i < lYellowAI.Count; i++) {
                lYellowAI[i].update(fElapsed, player);
                if (lYellowAI[i].isDead()) {
                    removeAIID(AITarget.Yellow, i);
                    lYellowAI.RemoveAt(i); i--;
                    addAI(AIType.Yellow, new Vector2(Rand.Next(-1500, 1500), Rand.Next(-1500, 1500)), Rand.Next(10, 80));
                }
            }
            for (int i = 0; i < lGreenAI.Count; i++) {
                lGreenAI[i].update(fElapsed, player);
                if (lGreenAI[i].isDead()) {
                    removeAIID(AITarget.Green, i);
                    lGreenAI.RemoveAt(i); i--;
                    addAI(AIType.Green, new Vector2(Rand.Next(-1500, 1500), Rand.Next(-1500, 1500)), Rand.Next(10, 80));
                }
            }
        }
    }
}
