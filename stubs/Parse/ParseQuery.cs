// Stand-in for the Parse SDK's ParseQuery<T> (no package serves the SDK): finds the objects that
// ParseObject keeps in this process, filtered, ordered, and with the included pointers filled in.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseQuery<T> where T : ParseObject
    {
        readonly Dictionary<string, object> equalTo = new Dictionary<string, object>();
        readonly List<string> includes = new List<string>();
        string orderKey;

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            equalTo[key] = value;
            return this;
        }

        public ParseQuery<T> OrderBy(string key)
        {
            orderKey = key;
            return this;
        }

        public ParseQuery<T> Include(string key)
        {
            includes.Add(key);
            return this;
        }

        public Task<IEnumerable<T>> FindAsync()
        {
            IEnumerable<T> found = ParseObject.Table(typeof(T)).Values
                .Where(row => equalTo.All(e => Equals(row.Get(e.Key), e.Value)))
                .Select(row => (T)row.Copy(includes));
            if (orderKey != null)
                found = found.OrderBy(o => o.Get(orderKey), Comparer<object>.Default);
            return Task.FromResult<IEnumerable<T>>(found.ToList());
        }
    }
}
