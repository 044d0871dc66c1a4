namespace GuruguruEirin.Model
{
    /// <summary>
    /// Reisen's look; each value equals the index of the next checkpoint that GameScreen hands
    /// to the model's substatus.
    /// </summary>
    public enum Status
    {
        NORMAL,
        OPEN_RIGHT,
        OPEN_WAIT,
        OPEN_LEFT
    }
}
