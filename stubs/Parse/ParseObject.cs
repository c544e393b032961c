// Stand-in for the Parse SDK's ParseObject and the game's Parse server (no package serves them):
// the server's tables are kept in this process. SaveAsync stores a copy of the object's fields
// (saving new objects it points to first); queries hand out fresh copies made as the registered
// subclass, as the SDK does with a server's answer, in which a pointer to another object has only
// its id unless the query includes it. Subclasses keep their fields by property name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Parse
{
    public class ParseObject
    {
        static readonly Dictionary<string, Type> subclasses = new Dictionary<string, Type>();
        // class name -> object id -> the object as last saved
        static readonly Dictionary<string, Dictionary<string, ParseObject>> server = new Dictionary<string, Dictionary<string, ParseObject>>();
        static int lastId;

        Dictionary<string, object> fields = new Dictionary<string, object>();
        string objectId;

        public DateTime? UpdatedAt { get; private set; }

        // The host's part: forgets every stored row, for a fresh server whose rows a test puts in.
        public static void ClearServer()
        {
            server.Clear();
        }

        public static void RegisterSubclass<T>() where T : ParseObject, new()
        {
            subclasses[ClassNameOf(typeof(T))] = typeof(T);
        }

        static string ClassNameOf(Type type)
        {
            return type.GetCustomAttribute<ParseClassNameAttribute>().ClassName;
        }

        internal static Dictionary<string, ParseObject> Table(Type type)
        {
            string className = ClassNameOf(type);
            if (!server.ContainsKey(className))
                server[className] = new Dictionary<string, ParseObject>();
            return server[className];
        }

        protected T GetProperty<T>([CallerMemberName] string propertyName = null)
        {
            object value = Get(propertyName);
            return value == null ? default(T) : (T)value;
        }

        protected void SetProperty<T>(T value, [CallerMemberName] string propertyName = null)
        {
            fields[propertyName] = value;
        }

        internal object Get(string key)
        {
            object value;
            fields.TryGetValue(key, out value);
            return value;
        }

        public Task SaveAsync()
        {
            foreach (ParseObject child in fields.Values.OfType<ParseObject>().Where(c => c.objectId == null))
                child.SaveAsync();
            if (objectId == null)
                objectId = (++lastId).ToString();
            UpdatedAt = DateTime.Now;
            ParseObject saved = (ParseObject)MemberwiseClone();
            saved.fields = new Dictionary<string, object>(fields);
            Table(GetType())[objectId] = saved;
            return Task.CompletedTask;
        }

        internal ParseObject Copy(ICollection<string> includes)
        {
            ParseObject copy = Pointer();
            copy.UpdatedAt = UpdatedAt;
            foreach (KeyValuePair<string, object> field in fields)
            {
                ParseObject other = field.Value as ParseObject;
                if (other == null)
                    copy.fields[field.Key] = field.Value;
                else
                    copy.fields[field.Key] = includes.Contains(field.Key) ? Table(other.GetType())[other.objectId].Copy(new string[0]) : other.Pointer();
            }
            return copy;
        }

        ParseObject Pointer()
        {
            ParseObject pointer = (ParseObject)Activator.CreateInstance(subclasses[ClassNameOf(GetType())]);
            pointer.objectId = objectId;
            return pointer;
        }
    }
}
