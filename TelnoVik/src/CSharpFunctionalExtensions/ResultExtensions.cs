/*
 * Extension methods that chain Result and Result<T> values, so each step runs only while the chain
 * is still successful. Every OnSuccess, Map, Ensure and OnSuccessWithUsing overload checks
 * IsFailure first and passes the failure forward with its Error and ErrObj without calling the
 * delegate. OnFailure and OnBoth run side effects and hand back the same result. Combine and
 * FirstFailureOrSuccess reduce a sequence of results to one. WriteToLog and WriteAllMessagesToLog
 * send failure text to NLog's Error level and warning text to its Warn level. ResultWithLogMsg
 * pairs a result with extra text for the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using NLog;

namespace CSharpFunctionalExtensions
{
    public static class ResultExtensions
    {
        /// <summary>
        /// The input result is checked before the factory runs, so a failed chain creates no
        /// disposable. A failed factory result is passed on as it is and leaves nothing to dispose.
        /// The using block disposes the value after func returns or throws, so func must not keep
        /// it past the call.
        /// </summary>
        public static Result<K> OnSuccessWithUsing<D, K>(this Result result, Func<Result<D>> getDisposableEntity, [InstantHandle] Func<D, Result<K>> func) where D : IDisposable
        {
            if (result.IsFailure)
                return Result.Fail<K>(result.Error, result.ErrObj);
            var disposeRes = getDisposableEntity();
            if (disposeRes.IsFailure)
                return Result.Fail<K>(disposeRes.Error, disposeRes.ErrObj);
            using (var disposableEntity = disposeRes.Value)
                return func(disposeRes.Value);
        }

        /// <summary>
        /// This overload's factory returns the disposable directly rather than a Result, so the
        /// only failure check is on the incoming result.
        /// </summary>
        public static Result OnSuccessWithUsing<D>(this Result result, Func<D> getDisposableEntity, [InstantHandle] Func<D, Result> func) where D : IDisposable
        {
            if (result.IsFailure)
                return Result.Fail(result.Error, result.ErrObj);
            var disposableEntity = getDisposableEntity();
            using (disposableEntity)
                return func(disposableEntity);
        }

        public static Result OnSuccessWithUsing<D>(this Result result, Func<Result<D>> getDisposableEntity, [InstantHandle] Func<D, Result> func) where D : IDisposable
        {
            if (result.IsFailure)
                return Result.Fail(result.Error, result.ErrObj);
            var disposeRes = getDisposableEntity();
            if (disposeRes.IsFailure)
                return Result.Fail(disposeRes.Error, disposeRes.ErrObj);
            using (var disposableEntity = disposeRes.Value)
                return func(disposeRes.Value);
        }

        /// <summary>
        /// func does not receive the disposable; the entity is only kept open for the time func
        /// runs and is disposed right after.
        /// </summary>
        public static Result<K> OnSuccessWithUsing<D, K>(this Result result, Func<Result<D>> getDisposableEntity, [InstantHandle] Func<Result<K>> func) where D : IDisposable
        {
            if (result.IsFailure)
                return Result.Fail<K>(result.Error, result.ErrObj);
            var disposeRes = getDisposableEntity();
            if (disposeRes.IsFailure)
                return Result.Fail<K>(disposeRes.Error, disposeRes.ErrObj);
            using (var disposableEntity = disposeRes.Value)
                return func();
        }

        /// <summary>
        /// func gets the original successful result rather than its Value, and the disposable is
        /// open only while func runs.
        /// </summary>
        public static Result<K> OnSuccessWithUsing<T, D, K>(this Result<T> result, Func<Result<D>> getDisposableEntity, [InstantHandle] Func<Result<T>, Result<K>> func) where D : IDisposable
        {
            if (result.IsFailure)
                return Result.Fail<K>(result.Error, result.ErrObj);
            var disposeRes = getDisposableEntity();
            if (disposeRes.IsFailure)
                return Result.Fail<K>(disposeRes.Error, disposeRes.ErrObj);
            using (var disposableEntity = disposeRes.Value)
                return func(result);
        }

        /// <summary>
        /// func gets both the incoming result and the factory's successful result, whose Value is
        /// disposed as soon as func returns.
        /// </summary>
        public static Result<K> OnSuccessWithUsing<T, D, K>(this Result<T> result, Func<Result<D>> getDisposableEntity, [InstantHandle] Func<Result<T>, Result<D>, Result<K>> func) where D : IDisposable
        {
            if (result.IsFailure)
                return Result.Fail<K>(result.Error, result.ErrObj);
            var disposeRes = getDisposableEntity();
            if (disposeRes.IsFailure)
                return Result.Fail<K>(disposeRes.Error, disposeRes.ErrObj);
            using (var disposableEntity = disposeRes.Value)
                return func(result, disposeRes);
        }

        public static Result OnSuccessWithUsing<T, D>(this Result<T> result, Func<Result<D>> getDisposableEntity, [InstantHandle] Func<Result<T>, Result<D>, Result> func) where D : IDisposable
        {
            if (result.IsFailure)
                return Result.Fail(result.Error, result.ErrObj);
            var disposeRes = getDisposableEntity();
            if (disposeRes.IsFailure)
                return Result.Fail(disposeRes.Error, disposeRes.ErrObj);
            using (var disposableEntity = disposeRes.Value)
                return func(result, disposeRes);
        }

        /// <summary>
        /// The factory receives the incoming result, so the disposable can be built from its value;
        /// it is called only once that result has succeeded.
        /// </summary>
        public static Result OnSuccessWithUsing<T, D>(this Result<T> result, Func<Result<T>, Result<D>> getDisposableEntity, [InstantHandle] Func<Result<D>, Result> func) where D : IDisposable
        {
            if (result.IsFailure)
                return Result.Fail(result.Error, result.ErrObj);
            var disposeRes = getDisposableEntity(result);
            if (disposeRes.IsFailure)
                return Result.Fail(disposeRes.Error, disposeRes.ErrObj);
            using (var disposableEntity = disposeRes.Value)
                return func(disposeRes);
        }

        /// <summary>
        /// Disposes the value carried by the result itself once func returns, so the value in the
        /// result can't be used after this call.
        /// </summary>
        public static Result OnSuccessWithUsing<D>(this Result<D> result, [InstantHandle] Func<D, Result> func) where D : IDisposable
        {
            if (result.IsFailure)
                return Result.Fail(result.Error, result.ErrObj);
            using (var disposableEntity = result.Value)
                return func(result.Value);
        }

        /// <summary>
        /// Wraps the plain return value of func in Result.Ok; Map&lt;T, K&gt; behaves the same way.
        /// </summary>
        public static Result<K> OnSuccess<T, K>(this Result<T> result, [InstantHandle] Func<T, K> func)
        {
            if (result.IsFailure)
                return Result.Fail<K>(result.Error, result.ErrObj);
            return Result.Ok(func(result.Value));
        }

        public static Result<T> OnSuccess<T>(this Result result, [InstantHandle] Func<T> func)
        {
            if (result.IsFailure)
                return Result.Fail<T>(result.Error, result.ErrObj);
            return Result.Ok(func());
        }

        /// <summary>
        /// func returns a Result itself, so its failure comes back as it is rather than being
        /// wrapped.
        /// </summary>
        public static Result<K> OnSuccess<T, K>(this Result<T> result, [InstantHandle] Func<T, Result<K>> func)
        {
            if (result.IsFailure)
                return Result.Fail<K>(result.Error, result.ErrObj);
            return func(result.Value);
        }

        public static Result<T> OnSuccess<T>(this Result result, [InstantHandle] Func<Result<T>> func)
        {
            if (result.IsFailure)
                return Result.Fail<T>(result.Error, result.ErrObj);
            return func();
        }

        /// <summary>
        /// func ignores the incoming value and only runs when the incoming result has succeeded.
        /// </summary>
        public static Result<K> OnSuccess<T, K>(this Result<T> result, [InstantHandle] Func<Result<K>> func)
        {
            if (result.IsFailure)
                return Result.Fail<K>(result.Error, result.ErrObj);
            return func();
        }

        public static Result OnSuccess<T>(this Result<T> result, [InstantHandle] Func<T, Result> func)
        {
            if (result.IsFailure)
                return Result.Fail(result.Error, result.ErrObj);
            return func(result.Value);
        }

        /// <summary>
        /// Unlike the other overloads, a failure comes back as the same instance rather than as a
        /// new Fail built from Error and ErrObj.
        /// </summary>
        public static Result OnSuccess(this Result result, [InstantHandle] Func<Result> func)
        {
            if (result.IsFailure)
                return result;
            return func();
        }
        
        /// <summary>
        /// When the predicate is false the failure carries errorMessage and a null error object.
        /// The predicate is never called on a failed result.
        /// </summary>
        public static Result<T> Ensure<T>(this Result<T> result, [InstantHandle] Func<T, bool> predicate, string errorMessage)
        {
            if (result.IsFailure)
                return Result.Fail<T>(result.Error, result.ErrObj);
            // Example: if Value is 0 and the predicate is v => v > 0, the call returns Fail with
            // errorMessage.
            if (!predicate(result.Value))
                return Result.Fail<T>(errorMessage, null);
            return Result.Ok(result.Value);
        }

        /// <summary>
        /// Возвращает ошибку, если предикат является ложным
        /// </summary>
        public static Result Ensure(this Result result, [InstantHandle] Func<bool> predicate, string errorMessage)
        {
            if (result.IsFailure)
                return Result.Fail(result.Error, result.ErrObj);
            if (!predicate())
                return Result.Fail(errorMessage, null);
            return Result.Ok();
        }
        
        public static Result<K> Map<T, K>(this Result<T> result, [InstantHandle] Func<T, K> func)
        {
            if (result.IsFailure)
                return Result.Fail<K>(result.Error, result.ErrObj);
            return Result.Ok(func(result.Value));
        }

        public static Result<T> Map<T>(this Result result, [InstantHandle] Func<T> func)
        {
            if (result.IsFailure)
                return Result.Fail<T>(result.Error, result.ErrObj);
            return Result.Ok(func());
        }
        
        /// <summary>
        /// The action runs only for the side effect; the same result instance is returned whether
        /// or not it succeeded.
        /// </summary>
        public static Result<T> OnSuccess<T>(this Result<T> result, [InstantHandle] Action<T> action)
        {
            if (result.IsSuccess)
                action(result.Value);
            return result;
        }
        
        public static Result OnSuccess(this Result result, [InstantHandle] Action action)
        {
            if (result.IsSuccess)
                action();
            return result;
        }
        
        /// <summary>
        /// Старается по возможности не использовать, лучше собирать результаты и делать OnSuccess и OnFailure по-отдельности
        /// </summary>
        public static Result OnBoth(this Result result, [InstantHandle] Action action)
        {
            // The action runs whether the result succeeded or failed.
            action();
            return result;
        }

        public static Result<T> OnBoth<T>(this Result<T> result, [InstantHandle] Action<Result<T>> action)
        {
            action(result);
            return result;
        }

        /// <summary>
        /// func always runs. If result succeeded, func's result replaces it. If both failed, func's
        /// error is put in front of the original, e.g. "B" and "A" give "B\nA". If only result
        /// failed, result comes back unchanged. DecorateFailureString leaves canceled results
        /// alone, so a canceled result also comes back unchanged.
        /// </summary>
        public static Result OnBoth(this Result result, [InstantHandle] Func<Result> func)
        {
            var funcResult = func();
            if (result.IsSuccess)
                return funcResult;
            if (funcResult.IsFailure)
                result = result.DecorateFailureString(err => funcResult.Error + "\n" + err);
            return result;
        }

        public static Result<T> OnFailure<T>(this Result<T> result, [InstantHandle] Action action)
        {
            if (result.IsFailure)
                action();
            return result;
        }
        
        public static Result OnFailure(this Result result, [InstantHandle] Action action)
        {
            if (result.IsFailure)
                action();
            return result;
        }
        
        /// <summary>
        /// В случае Warning действие не происходит
        /// </summary>
        public static Result<T> OnFailure<T>(this Result<T> result, [InstantHandle] Action<string> action)
        {
            if (result.IsFailure)
                action(result.Error);
            return result;
        }
        
        public static Result OnFailure(this Result result, [InstantHandle] Action<string> action)
        {
            if (result.IsFailure)
                action(result.Error);
            return result;
        }


        /// <summary>
        /// Hands both the error text and ErrObj to the action, for handlers that need the object
        /// attached to the failure.
        /// </summary>
        public static Result<T> OnFailure<T>(this Result<T> result, [InstantHandle] Action<string, object> action)
        {
            if (result.IsFailure)
                action(result.Error, result.ErrObj);
            return result;
        }
        
        public static Result OnFailure(this Result result, [InstantHandle] Action<string, object> action)
        {
            if (result.IsFailure)
                action(result.Error, result.ErrObj);
            return result;
        }

        /// <summary>
        /// Stops enumerating at the first failure and copies its Error and ErrObj. An empty
        /// sequence gives Result.Ok().
        /// </summary>
        public static Result FirstFailureOrSuccess(
            this IEnumerable<Result> results)
        {
            foreach (var result in results)
                if (result.IsFailure)
                    return Result.Fail(result.Error, result.ErrObj);
            return Result.Ok();
        }

        /// <summary>
        /// Values in successful results are dropped; only success or the first failure's error
        /// comes back, as a non-generic Result.
        /// </summary>
        public static Result FirstFailureOrSuccess<T>(
            this IEnumerable<Result<T>> results)
        {
            foreach (var result in results)
                if (result.IsFailure)
                    return Result.Fail(result.Error, result.ErrObj);
            return Result.Ok();
        }

        /// <summary>
        /// Enumerates the sequence once and sorts results into three lists. Canceled results are a
        /// kind of failure, and warnings count only for results that have not failed. Error text is
        /// joined, and ErrObj values are not carried over.
        /// </summary>
        public static Result Combine(this IEnumerable<Result> results, string messagesSeparator = ", ")
        {
            var failuresResults = new List<Result>();
            var warningsResults = new List<Result>();
            var cancelResults = new List<Result>();
            foreach (var res in results)
            {
                if (res.IsFailure)
                {
                    if (res.IsCanceled)
                        cancelResults.Add(res);
                    else
                        failuresResults.Add(res);
                }
                else if (res.IsWarning)
                    warningsResults.Add(res);
            }

            // Order of precedence: any real failure wins, then warnings, then cancellations. For
            // example, Fail "a", a warning and Fail "b" give Fail "a, b" with the default
            // separator.
            if (failuresResults.Count > 0)
                return Result.Fail(string.Join(messagesSeparator, failuresResults.Select(x => x.Error).ToArray()));
            if (warningsResults.Count > 0)
                return Result.Notification(string.Join(messagesSeparator, warningsResults.Select(x => x.Warning).ToArray()));
            // Reached only when there are no real failures or warnings. An empty input, or one
            // with only plain successes, gives Ok.
            return cancelResults.Count == 0 ? Result.Ok() : Result.Cancel(string.Join(messagesSeparator, cancelResults.Select(x => x.Error).ToArray()));
        }
        
        /// <summary>
        /// Same grouping and precedence as the non-generic Combine; the values are dropped and a
        /// non-generic Result comes back.
        /// </summary>
        public static Result Combine<T>(this IEnumerable<Result<T>> results, string messagesSeparator = ", ")
        {
            var failuresResults = new List<Result>();
            var warningsResults = new List<Result>();
            var cancelResults = new List<Result>();
            foreach (var res in results)
            {
                if (res.IsFailure)
                {
                    if (res.IsCanceled)
                        cancelResults.Add(res);
                    else
                        failuresResults.Add(res);
                }
                else if (res.IsWarning)
                    warningsResults.Add(res);
            }

            if (failuresResults.Count > 0)
                return Result.Fail(string.Join(messagesSeparator, failuresResults.Select(x => x.Error).ToArray()));
            if (warningsResults.Count > 0)
                return Result.Notification(string.Join(messagesSeparator, warningsResults.Select(x => x.Warning).ToArray()));
            return cancelResults.Count == 0 ? Result.Ok() : Result.Cancel(string.Join(messagesSeparator, cancelResults.Select(x => x.Error).ToArray()));
        }

        /// <summary>
        /// Декоратор для результата. Используется для того, чтобы перед тем как передавать результат наружу добавить туда не конечное сообщение об ошибки
        /// Желательно заранее строку ошибки сделать настолько осмысленной, чтобы можно было даже не добавлять инфы в начало
        /// 
        /// 
        /// используется, когда нужно не обязательно добавлять инфу в начало
        /// </summary>
        public static Result<T> DecorateFailureString<T>(this Result<T> result, [InstantHandle] Func<string, string> process)
        {
            // Canceled results are left as they are, so cancellation text never gets decorated.
            // ErrObj is kept on the rebuilt failure.
            if (result.IsFailure && !result.IsCanceled)
                return Result.Fail<T>(process(result.Error), result.ErrObj);
            return result;
        }
        
        public static Result DecorateFailureString(this Result result, [InstantHandle] Func<string, string> process)
        {
            if (result.IsFailure && !result.IsCanceled)
                return Result.Fail(process(result.Error), result.ErrObj);
            return result;
        }

        /// <summary>
        /// Failure is checked before warning, so a failed result is logged at Error level only.
        /// Successful results are not logged.
        /// </summary>
        public static Result WriteToLog(this Result result, Logger logger)
        {
            if (result.IsFailure)
            {
                logger.Error(result.Error);
                return result;
            }

            if (result.IsWarning)
            {
                logger.Warn(result.Warning);
                return result;
            }

            return result;
        }

        public static Result<T> WriteToLog<T>(this Result<T> result, Logger logger)
        {
            if (result.IsFailure)
            {
                logger.Error(result.Error);
                return result;
            }

            if (result.IsWarning)
            {
                logger.Warn(result.Warning);
                return result;
            }

            return result;
        }

        /// <summary>
        /// addMessage goes first, followed by a newline and then the result's error or warning
        /// text.
        /// </summary>
        public static Result<T> WriteToLog<T>(this Result<T> result, Logger logger, string addMessage)
        {
            if (result.IsFailure)
            {
                logger.Error(addMessage + "\n" + result.Error);
                return result;
            }

            if (result.IsWarning)
            {
                logger.Warn(addMessage + "\n" + result.Warning);
                return result;
            }

            return result;
        }

        /// <summary>
        /// All failure texts go into one Error entry, and all warning texts into one Warn entry,
        /// joined by messagesSeparator. The same sequence object is returned for further chaining.
        /// </summary>
        public static IEnumerable<Result> WriteAllMessagesToLog(this IEnumerable<Result> results, Logger logger, string messagesSeparator = "\n")
        {
            var failuresResults = new List<Result>();
            var warningsResults = new List<Result>();
            foreach (var res in results)
            {
                if (res.IsFailure)
                    failuresResults.Add(res);
                else if (res.IsWarning)
                    warningsResults.Add(res);
            }
            if (failuresResults.Count > 0)
                logger.Error(string.Join(messagesSeparator, failuresResults.Select(x => x.Error).ToArray()));
            if (warningsResults.Count > 0)
                logger.Warn(string.Join(messagesSeparator, warningsResults.Select(x => x.Warning).ToArray()));
            return results;
        }
        
        public static IEnumerable<Result<T>> WriteAllMessagesToLog<T>(this IEnumerable<Result<T>> results, Logger logger, string messagesSeparator = "\n")
        {
            var failuresResults = new List<Result>();
            var warningsResults = new List<Result>();
            foreach (var res in results)
            {
                if (res.IsFailure)
                    failuresResults.Add(res);
                else if (res.IsWarning)
                    warningsResults.Add(res);
            }
            if (failuresResults.Count > 0)
                logger.Error(string.Join(messagesSeparator, failuresResults.Select(x => x.Error).ToArray()));
            if (warningsResults.Count > 0)
                logger.Warn(string.Join(messagesSeparator, warningsResults.Select(x => x.Warning).ToArray()));
            return results;
        }

        /// <summary>
        /// Each entry is turned into text by ToOneString, which appends its LogMsg. What comes back
        /// is a lazy projection to the bare results, which runs each time it is enumerated.
        /// </summary>
        public static IEnumerable<Result<T>> WriteAllMessagesToLog<T>(this IEnumerable<ResultWithLogMsg<T>> resultsWithLogMsg, Logger logger, string messagesSeparator = "\n")
        {
            var failuresResultsWithLogMsg = new List<ResultWithLogMsg<T>>();
            var warningsResultsWithLogMsg = new List<ResultWithLogMsg<T>>();
            foreach (var resWithLogMsg in resultsWithLogMsg)
            {
                if (resWithLogMsg.Res.IsFailure)
                    failuresResultsWithLogMsg.Add(resWithLogMsg);
                else if (resWithLogMsg.Res.IsWarning)
                    warningsResultsWithLogMsg.Add(resWithLogMsg);
            }
            if (failuresResultsWithLogMsg.Count > 0)
                logger.Error(string.Join(messagesSeparator, failuresResultsWithLogMsg.Select(x => x.ToOneString(messagesSeparator)).ToArray()));
            if (warningsResultsWithLogMsg.Count > 0)
                logger.Warn(string.Join(messagesSeparator, warningsResultsWithLogMsg.Select(x => x.ToOneString(messagesSeparator)).ToArray()));
            return resultsWithLogMsg.Select(resultWithLogMsg => resultWithLogMsg.Res);
        }

        /// <summary>
        /// A null logMsg is allowed; ToOneString then returns only the result's error or warning
        /// text.
        /// </summary>
        public static ResultWithLogMsg<T> ToResultWithLogMsg<T>(this Result<T> result, string logMsg = null)
        {
            return new ResultWithLogMsg<T>(result, logMsg);
        }
    }
}
