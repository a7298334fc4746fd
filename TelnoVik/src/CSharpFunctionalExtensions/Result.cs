/*
 * Carries an operation's outcome as one private State plus one message string, and the state
 * decides whether that message reads back as Error, as Warning or as neither. Results are built
 * only through the static factories. Result<T> adds a value and takes its state, message and
 * ErrObj from a finished Result through the protected copy constructor. Reading Value of a failed
 * or cancelled Result<T> throws; any other state returns the stored value.
 */
using System;

namespace CSharpFunctionalExtensions
{
    /// <summary>
    /// Outcome of an operation in one of four states: success, warning (neither success nor
    /// failure, text in Warning), failure (text in Error, optional ErrObj) and cancel (a failure
    /// that also reports IsCanceled, text in Error).
    /// </summary>
    public class Result
    {
        private enum State
        {
            Success,
            Warning,
            Failure,
            Cancel
        }

        private readonly State _state;
        private readonly string _message;

        private Result(State state, string message, object errObj)
        {
            _state = state;
            _message = message;
            ErrObj = errObj;
        }

        protected Result(Result source)
            : this(source._state, source._message, source.ErrObj)
        {
        }

        public bool IsSuccess
        {
            get { return _state == State.Success; }
        }

        public bool IsWarning
        {
            get { return _state == State.Warning; }
        }

        /// <summary>
        /// Cancel counts as failure too, so a caller that checks only IsFailure also stops on a
        /// cancel; IsCanceled tells the two apart.
        /// </summary>
        public bool IsFailure
        {
            get { return _state == State.Failure || _state == State.Cancel; }
        }

        public bool IsCanceled
        {
            get { return _state == State.Cancel; }
        }

        public string Error
        {
            // A success or warning gives null here, even though a warning keeps its text in the
            // same field.
            get { return IsFailure ? _message : null; }
        }

        public string Warning
        {
            get { return IsWarning ? _message : null; }
        }

        public object ErrObj { get; private set; }

        public static Result Ok()
        {
            return new Result(State.Success, null, null);
        }

        public static Result<T> Ok<T>(T value)
        {
            return new Result<T>(new Result(State.Success, null, null), value);
        }

        public static Result Fail(string error, object errObj = null)
        {
            return new Result(State.Failure, error, errObj);
        }

        public static Result<T> Fail<T>(string error, object errObj = null)
        {
            // The stored value is default(T), but it can never be read back, because the Value
            // getter throws for failures.
            return new Result<T>(Fail(error, errObj), default(T));
        }

        public static Result Notification(string warning)
        {
            return new Result(State.Warning, warning, null);
        }

        public static Result Cancel(string message)
        {
            return new Result(State.Cancel, message, null);
        }
    }

    public class Result<T> : Result
    {
        private readonly T _value;

        internal Result(Result state, T value)
            : base(state)
        {
            _value = value;
        }

        public T Value
        {
            get
            {
                // Failure and cancel both throw here, with Error appended to the message.
                if (IsFailure)
                    throw new InvalidOperationException("Нет значения у неуспешного результата: " + Error);
                return _value;
            }
        }
    }
}
