namespace AlneDex.BatchInput.Common.Parameters
{
    /// <summary>
    /// Read from the session's logged company code, not from its own Value.
    /// </summary>
    public class CompanyCodeBatchInputParameter : BatchInputParameter<string>
    {
        public CompanyCodeBatchInputParameter(string name) : base(name)
        {
        }
    }
}
