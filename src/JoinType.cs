/// <summary>
/// Internal ways to enter a game: create one, join one, or join a random one.
/// </summary>
enum JoinType
{
    CreateGame,
    JoinGame,
    JoinRandomGame
}
