// Starts the game and reads the player's commands, one a line, until the input ends.
Game.Start();
string line;
while ((line = System.Console.ReadLine()) != null)
    Game.Do(line);
