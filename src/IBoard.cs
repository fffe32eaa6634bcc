// A place a spring carries the player to: BeforeBoard when the move starts, AfterBoard when it ends.
public interface IBoard
{
    void BeforeBoard();
    void AfterBoard();
}
