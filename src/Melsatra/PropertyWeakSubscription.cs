using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Melsatra {
    /// <summary>
    /// Calls a handler when the source raises PropertyChanged for the one property the expression
    /// names. The handler's target (the view) is held weakly, so a subscription never keeps a view
    /// alive; once the target is gone the subscription drops itself at the next change. A lambda
    /// that captures locals has a target of its own that nothing else holds, so handlers are
    /// methods of the view or lambdas that capture only the view. Dispose ends it.
    /// </summary>
    public static class PropertyWeakSubscription {
        public static IDisposable Subscribe<TSource, TProp>(TSource source, Expression<Func<TProp>> member, Action handler) where TSource : INotifyPropertyChanged {
            return new Subscription(source, PropertyName(member), handler, new object[0]);
        }

        /// <summary>
        /// The handler gets arg on every call.
        /// </summary>
        public static IDisposable Subscribe<TSource, TProp>(TSource source, Expression<Func<TProp>> member, Action<object> handler, object arg) where TSource : INotifyPropertyChanged {
            return new Subscription(source, PropertyName(member), handler, new[] { arg });
        }

        private static string PropertyName<TProp>(Expression<Func<TProp>> member) {
            var body = member.Body is UnaryExpression ? ((UnaryExpression) member.Body).Operand : member.Body;
            return ((MemberExpression) body).Member.Name;
        }

        private class Subscription : IDisposable {
            private INotifyPropertyChanged _source;
            private readonly string _propertyName;
            private readonly WeakReference _target;
            private readonly MethodInfo _method;
            private readonly object[] _args;

            public Subscription(INotifyPropertyChanged source, string propertyName, Delegate handler, object[] args) {
                _source = source;
                _propertyName = propertyName;
                _target = handler.Target == null ? null : new WeakReference(handler.Target);
                _method = handler.Method;
                _args = args;
                _source.PropertyChanged += OnPropertyChanged;
            }

            private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
                if (e.PropertyName != _propertyName) {
                    return;
                }
                object target = null;
                if (_target != null) {
                    target = _target.Target;
                    if (target == null) {
                        Dispose();
                        return;
                    }
                }
                _method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, _args, null);
            }

            public void Dispose() {
                if (_source != null) {
                    _source.PropertyChanged -= OnPropertyChanged;
                    _source = null;
                }
            }
        }
    }
}
