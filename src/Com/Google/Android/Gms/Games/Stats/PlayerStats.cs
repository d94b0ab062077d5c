namespace Com.Google.Android.Gms.Games.Stats
{
    /// <summary>
    /// One player's stats, read through Stats_LoadPlayerStatsResult.getPlayerStats. Probabilities
    /// and percentiles are floats from 0 to 1, so thresholds must use that range, not 0 to 100.
    /// Session, purchase and day counts are ints. getHighSpenderProbability is kept alongside
    /// getSpendProbability, so callers choosing between them should prefer getSpendProbability.
    /// </summary>
    public interface PlayerStats
    {
        /// <summary>
        /// Returns a float value representing the average length of a session for the player.
        /// </summary>
        /// <returns>Player average session length.</returns>
        float getAverageSessionLength();

        /// <summary>
        /// Returns a float value representing the probability the player will churn, or
        /// stop playing the game.  The float represents a probability intensity ranging
        /// from 0-1, where numbers closer to 1 indicate a higher probability to churn.
        /// </summary>
        /// <returns>Probability that the player will churn.</returns>
        float getChurnProbability();

        /// <summary>
        /// Returns an int value representing the number of days since the player last played the game.
        /// </summary>
        /// <returns>Days since last played.</returns>
        int getDaysSinceLastPlayed();

        /// <summary>
        /// Returns an int value representing the number of in-app purchases the player has made.
        /// </summary>
        /// <returns>Number of in-app purchases made by the player.</returns>
        int getNumberOfPurchases();

        /// <summary>
        /// Returns an int value representing the number of sessions the player has had.  A session is defined by opening
        /// the game, playing, and then closing it.  Backgrounding the game and coming back would not
        /// be considered a new session.
        /// </summary>
        /// <returns>Number of sessions.</returns>
        int getNumberOfSessions();

        /// <summary>
        /// Returns a float value representing number of sessions a player has had relative to all
        /// other players, describing how much of the game the player has played.  The float represents
        /// a percentile ranging from 0-1, where numbers closer to 1 indicate that a play has played
        /// in more sessions compared to other users.
        /// </summary>
        /// <returns>Percentile describing number of sessions played.</returns>
        float getSessionPercentile();

        /// <summary>
        /// Returns a float value representing the amount of money the player has spent compared to
        /// all of the other players, describing how much the player has spent in the game.
        /// The float represents
        /// a percentile ranging from 0-1, where numbers closer to 1 indicate that a play has spent
        /// more money within the game compared to other users.
        /// </summary>
        /// <returns>Percentile describing amount of money spent</returns>
        float getSpendPercentile();

        /// <summary>
        /// Returns a float representing the probability a payer will spend money within the game at all.
        /// The float represents a probability ranging from 0-1, where values closer to 1 indicate a
        /// higher probability to spend money within the game.
        /// </summary>
        /// <returns>Probability the player will spend money within the game.</returns>
        float getSpendProbability();

        /// <summary>
        /// This method is deprecated and will be removed in a future version. Please see
        /// getSpendProbability().
        /// </summary>
        /// <returns>The probability this player will be a high spender.</returns>
        float getHighSpenderProbability();

        /// <summary>
        /// Returns a float representing the total amount of money we predict the player will spend
        /// within the next 28 days.
        /// </summary>
        /// <returns>Total amount of money player will spend in next 28 days.</returns>
        float getTotalSpendNext28Days();
    }
}
