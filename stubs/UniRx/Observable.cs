// Stand-in for UniRx: Observable.Timer on the engine's scaled frame time, and Subscribe with an action.
using System;
using System.Collections;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        // Emits 0 once, dueTime after the call (scaled game time), then completes.
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return new TimerObservable((float)dueTime.TotalSeconds);
        }

        class TimerObservable : IObservable<long>
        {
            readonly float seconds;

            public TimerObservable(float seconds) { this.seconds = seconds; }

            public IDisposable Subscribe(IObserver<long> observer)
            {
                var subscription = new Subscription();
                TimerRunner.Get().StartCoroutine(Run(observer, subscription));
                return subscription;
            }

            IEnumerator Run(IObserver<long> observer, Subscription subscription)
            {
                if (seconds > 0f) yield return new WaitForSeconds(seconds);
                if (subscription.Disposed) yield break;
                observer.OnNext(0L);
                observer.OnCompleted();
            }
        }

        class Subscription : IDisposable
        {
            public bool Disposed;
            public void Dispose() { Disposed = true; }
        }

        // Hidden object that runs the timers; kept across scene loads and made again after a reset.
        class TimerRunner : MonoBehaviour
        {
            static TimerRunner instance;

            public static TimerRunner Get()
            {
                if (instance == null)
                {
                    var go = new GameObject("UniRx.TimerRunner");
                    go.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<TimerRunner>();
                }
                return instance;
            }
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext));
        }

        class ActionObserver<T> : IObserver<T>
        {
            readonly Action<T> onNext;

            public ActionObserver(Action<T> onNext) { this.onNext = onNext; }

            public void OnNext(T value) { onNext(value); }
            public void OnError(Exception error) { throw error; }
            public void OnCompleted() { }
        }
    }
}
