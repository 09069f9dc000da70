/*
 * Pairs a command category with a move; only the category is readable outside the class.
 */
using UnityEngine;

public enum CommandType {
    Attack,
    Defense,
    Special,
}

public class Command {

    public CommandType type;
    private Move move;
    public Command(CommandType type, Move move)
    {
        this.type = type;
        this.move = move;
    }
}
