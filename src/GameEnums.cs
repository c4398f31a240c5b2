/*
 * Named values shared by sprite placement, enemy behaviour, menu flow and level objects.
 */
namespace NorreNia
{
    /// <summary>
    /// Nine anchor points of a three-by-three grid, listed row by row.
    /// </summary>
    public enum SpriteAlignment 
    {
        TopLeft,
        TopCenter,
        TopRight,
        CenterLeft,
        Center,
        CenterRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public enum AIType 
    { 
        Blue,
        Red, 
        Black,
        Yellow, 
        Green 
    }

    public enum AIState 
    { 
        Wander, 
        Attack, 
        Flee, 
        Return 
    }

    public enum AITarget 
    { 
        Player,    
        Green,
        Blue,
        Red,
        Black,
        Yellow 
    }

    /// <summary>
    /// GameState, MenuState and LevelObjectType pin explicit numbers, so reordering their members
    /// keeps each integer value.
    /// </summary>
    public enum GameState 
    { 
        Menu = 0, 
        InGame = 1, 
        GameOver = 2, 
        Exit = 3 
    }

    public enum MenuState 
    { 
        Main = 0, 
        Controls = 1, 
        HowToPlay = 2 
    }

    public enum LevelObjectType 
    { 
        Wall = 0, 
        Pushable = 1 
    }
}
