namespace AlneDex.BatchInput.Common.Parameters
{
    /// <summary>
    /// Read from the session's responsible user, not from its own Value.
    /// </summary>
    public class UserCodeBatchInputParameter : BatchInputParameter<string>
    {
        public UserCodeBatchInputParameter(string name) : base(name)
        {
        }
    }
}
