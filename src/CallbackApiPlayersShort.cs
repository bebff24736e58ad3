/*
 * Callback receiving a success flag and a list of short player records.
 */
using System.Collections.Generic;

public delegate void CallbackApiPlayersShort(bool success, List<PlayerShort> players);
