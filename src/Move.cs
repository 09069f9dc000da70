/*
 * Holds a move's name, execution time, chance, command type and bonus, all set once by the
 * constructor and then exposed only through getters.
 */
using UnityEngine;

public class Move
{
    private int bonus;
    private int chance;
    private string name;
    private float timeToExecute;
    private CommandType commandType;

    public Move(string name, float timeToExecute, int chance, CommandType commandType, int bonus)
    {
        this.name = name;
        this.timeToExecute = timeToExecute;
        this.chance = chance;
        this.commandType = commandType;
        this.bonus = bonus;
    }


    public int Bonus
    {
        get { return bonus; }
    }

    public string Name
    {
        get { return name; }
    }

    public float TimeToExecute
    {
        get { return timeToExecute; }
    }

    /// <summary>
    /// The chance is stored as an int, and this getter widens it to float, so it only returns whole
    /// numbers.
    /// </summary>
    public float Chance
    {
        get { return chance; }

    }

    public CommandType Command
    {
        get { return commandType; }
    }
}
