/*
 * Holds a string-keyed bag of values handed from one wizard step to the next.
 */
namespace QUAREFEN.Core.Client.Area
{
    using System.Collections.Generic;

    public class WizardParameter
    {
        private readonly Dictionary<string, object> parameter;

        public WizardParameter()
        {
            parameter = new Dictionary<string, object>();
        }

        /// <summary>
        /// Returns the same instance so calls can chain; a repeated key throws.
        /// </summary>
        public WizardParameter Add<T>(string key, T value)
        {
            parameter.Add(key, value);
            return this;
        }

        /// <summary>
        /// A missing key gives default(T), and a stored value of another type makes the cast throw.
        /// Example: after Add("id", 5), Get&lt;int&gt;("id") is 5 and Get&lt;string&gt;("x") is
        /// null.
        /// </summary>
        public T Get<T>(string key)
        {
            if (parameter.ContainsKey(key))
            {
                return (T)parameter[key];
            }
            return default(T);
        }

        public static WizardParameter Create()
        {
            return new WizardParameter();
        }
    }
}
