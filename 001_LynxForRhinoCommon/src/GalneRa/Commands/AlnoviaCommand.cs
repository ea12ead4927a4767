using GalneRa.Constants;

namespace GalneRa.Commands;

/// <summary>
/// Base class of commands.
/// </summary>
public abstract class AlnoviaCommand
{
	/// <summary>
	/// Parameters.
	/// </summary>
	private object parameters;

	/// <summary>
	/// Result.
	/// </summary>
	private ECommandState result = ECommandState.Nothing;

	/// <summary>
	/// Initializes a new instance of the <see cref="AlnoviaCommand"/> class.
	/// </summary>
	public AlnoviaCommand()
	{
	}

	/// <summary>
	/// Gets the Name.
	/// </summary>
	public virtual string Name
	{
		// A null Name makes GetKey return null.
		get { return null; }
	}

	/// <summary>
	/// Gets the Namespace.
	/// </summary>
	public virtual string Namespace
	{
		get { return null; }
	}

	/// <summary>
	/// Gets or sets the Parameters.
	/// </summary>
	public virtual object Parameters
	{
		get { return this.parameters; }
		set { this.parameters = value; }
	}

	/// <summary>
	/// Gets the Help.
	/// </summary>
	public virtual string Help
	{
		get { return null; }
	}

	/// <summary>
	/// Gets a value indicating whether IsBeta.
	/// </summary>
	public virtual bool IsBeta
	{
		get { return false; }
	}

	/// <summary>
	/// Gets a value indicating whether CanRepeatCommand.
	/// </summary>
	public virtual bool CanRepeatCommand
	{
		get { return true; }
	}

	/// <summary>
	/// Gets a value indicating whether CanExecuteFromConsole.
	/// </summary>
	public virtual bool CanExecuteFromConsole
	{
		get { return true; }
	}

	/// <summary>
	/// Gets or sets the Result.
	/// </summary>
	public virtual ECommandState Result
	{
		get { return this.result; }
		protected set { this.result = value; }
	}

	/// <summary>
	/// Go.
	/// </summary>
	public virtual void Go()
	{
		// Order is BeforeExecute, Execute, AfterExecute. An exception in any of them sets Result
		// to Failure, even over a value Execute already set. Finally always runs.
		try
		{
			BeforeExecute();
			this.Result = Execute();
			AfterExecute();
		}
		catch
		{
			this.Result = ECommandState.Failure;
		}
		finally
		{
			Finally();
		}
	}

	/// <summary>
	/// BeforeExecute.
	/// </summary>
	public virtual void BeforeExecute()
	{
	}

	/// <summary>
	/// Execute.
	/// </summary>
	/// <returns>The result of the operation.</returns>
	public virtual ECommandState Execute()
	{
		// The base only calls SetParameters and reports Nothing. Overrides that do not call base
		// never reach SetParameters.
		SetParameters();
		return ECommandState.Nothing;
	}

	/// <summary>
	/// AfterExecute.
	/// </summary>
	public virtual void AfterExecute()
	{
	}

	/// <summary>
	/// Finally.
	/// </summary>
	public virtual void Finally()
	{
	}

	/// <summary>
	/// GetKey.
	/// </summary>
	/// <returns>The result of the operation.</returns>
	public string GetKey()
	{
		return KeyHelper.BuildKey(Name, Namespace);
	}

	/// <summary>
	/// GetKeySafe.
	/// </summary>
	/// <returns>The result of the operation.</returns>
	public string GetKeySafe()
	{
		// A null key, from an empty Name, becomes an empty string.
		return GetKey() ?? string.Empty;
	}

	protected virtual void SetParameters()
	{
	}
}
