using System.Text;

namespace SmallSesameReceiver2._0
{
    public class Translator
    {
        public static T Translate<T>(byte[] data)
        {
            var str = Encoding.UTF8.GetString(data, 0, data.Length);
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(str);
        }

        public static byte[] Translate(object data) 
        {
            var str = Newtonsoft.Json.JsonConvert.SerializeObject(data);
            return Encoding.UTF8.GetBytes(str);
        }
    }
}
