namespace GuruguruEirin.Def
{
    /// <summary>
    /// The type held by Data; no value is used yet.
    /// </summary>
    public enum YukkuriType
    {
    }
}
