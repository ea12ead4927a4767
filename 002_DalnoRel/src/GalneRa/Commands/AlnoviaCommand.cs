/*
 * Base class for commands; subclasses specialize it by overriding virtual members. Go runs
 * BeforeExecute, Execute and AfterExecute in that order, stores what Execute returns in Result,
 * and always ends with Finally. Name and Namespace default to null and are combined into a lookup
 * key by GetKey.
 */
using GalneRa.Constants;

namespace GalneRa.Commands
{
    public abstract class AlnoviaCommand
    {
        #region constructor
        public AlnoviaCommand() { }
        #endregion

        #region private field
        private object parameters;
        /// <summary>
        /// Starts as Nothing, so a command that was never run, or whose Execute keeps the default,
        /// reports Nothing.
        /// </summary>
        private ECommandState result = ECommandState.Nothing;
        #endregion

        #region properties
        public virtual string Name 
        {
            get { return null; }
        }

        public virtual string Namespace
        {
            get { return null; }
        }

        public virtual object Parameters
        {
            get { return parameters;}
            set { parameters = value; }
        }

        public virtual string Help 
        {
            get { return null; }
        }

        public virtual bool IsBeta
        {
            get { return false; }
        }

        public virtual bool CanRepeatCommand
        { 
            get { return true; }
        }

        public virtual bool CanExecuteFromConsole
        {
            get { return true; }
        }

        public virtual ECommandState Result
        {
            get { return result; }
            protected set { result = value; }
        }
        #endregion

        #region methods
        public virtual void Go()
        {
            // Any exception from the three steps is swallowed and sets Result to Failure. If
            // AfterExecute throws, it overwrites a Result that Execute has already set. Finally
            // runs in every case, after success or failure.
            try
            {
                BeforeExecute();
                Result = Execute();
                AfterExecute();
            }
            catch
            {
                Result = ECommandState.Failure;
            }
            finally 
            { 
                Finally(); 
            }
        }

        public virtual void BeforeExecute()
        {

        }

        public virtual ECommandState Execute()
        {
            // An override that does not call base.Execute also skips SetParameters.
            SetParameters();
            return ECommandState.Nothing;
        }

        public virtual void AfterExecute()
        {
            
        }

        public virtual void Finally()
        {
            
        }
        #endregion

        #region helpers
        public string GetKey()
        {
            return NameHelper.QualifyName(Name, Namespace);
        }

        public string GetKeySafe()
        {
            // Callers that cannot handle a null key get an empty string when Name and Namespace
            // produce none.
            return GetKey() ?? string.Empty;
        }

        protected virtual void SetParameters()
        {

        }
        #endregion
    }
}
