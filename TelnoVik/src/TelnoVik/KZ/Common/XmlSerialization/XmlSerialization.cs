/*
 * Converts objects of type T to and from XML strings or files through one XmlSerializer kept in a
 * static field, which C# stores separately for each T. Initialize creates the serializer once, and
 * every other method calls Initialize with no arguments first. A custom root name therefore takes
 * effect only if Initialize is called with it before any other method for that T. After reading,
 * an object that implements IRequreAfterDeserializeProcessing gets a ProcessAfterDeserialize call
 * before it is returned.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using JetBrains.Annotations;

namespace TelnoVik.KZ.Common.XmlSerialization
{
    public interface IRequreAfterDeserializeProcessing
    {
        void ProcessAfterDeserialize();
    }

    /// <summary>
    /// Класс для работы с сериализацией/десериализацией объектов
    /// </summary>
    /// <typeparam name="T">Тип объекта сериализации/десериализации</typeparam>
    public class GenericSerializer<T>
    {
        #region Статические переменные

        private static readonly XmlWriterSettings WriterSettings = new XmlWriterSettings
                                                                       {
                                                                           OmitXmlDeclaration = true, Indent = true
                                                                       };

        /// <summary>
        /// File output keeps the XML declaration, which names the windows-1251 encoding the bytes
        /// are written in; string output omits that declaration.
        /// </summary>
        private static readonly XmlWriterSettings FileWriterSettings = new XmlWriterSettings
                                                                           {
                                                                               Indent = true, 
                                                                               Encoding =
                                                                                   Encoding.GetEncoding(
                                                                                       "windows-1251")
                                                                           };

        /// <summary>
        /// The empty prefix and namespace keep the serializer from writing xmlns:xsi and xmlns:xsd
        /// declarations on the root element.
        /// </summary>
        private static readonly XmlSerializerNamespaces Namespaces =
            new XmlSerializerNamespaces(new[] {new XmlQualifiedName("", "")});

        /// <summary>
        /// Null until the first Initialize call, then shared by every caller that uses this T.
        /// </summary>
        private static XmlSerializer xmlSerializer;

        #endregion

        /// <summary>
        /// Метод выполняет инстализацию xml-сериализатора
        /// </summary>
        /// <param name="rootElementName">Имя корневого xml-элемента, для которого будет выполнена инстализация</param>
        /// <param name="rootElementNamespace">Имя namespace</param>
        public static void Initialize(string rootElementName = null, string rootElementNamespace = null)
        {
            // Once created, the serializer is never replaced, so arguments passed to a later call
            // are ignored.
            if (xmlSerializer != null)
                return;
            if (string.IsNullOrEmpty(rootElementName))
                xmlSerializer = new XmlSerializer(typeof(T));
            else
            {
                // Replaces the root element name that XmlSerializer would take from T, and also
                // its namespace when one is given.
                var xmlRoot = new XmlRootAttribute(rootElementName);
                if (!string.IsNullOrEmpty(rootElementNamespace))
                    xmlRoot.Namespace = rootElementNamespace;
                xmlSerializer = new XmlSerializer(typeof(T), xmlRoot);
            }
        }

        /// <summary>
        /// Метод выполняет десериализацию объекта из строки
        /// </summary>
        public static T Deserialize([NotNull] string dataStr)
        {
            // Initialize runs before the null check, so the default serializer is created even
            // when dataStr is null.
            Initialize();
            if (dataStr == null)
                throw new ArgumentNullException("dataStr");
            using (var sr = new StringReader(dataStr))
            {
                // The ?. call skips post-processing when the object does not implement
                // IRequreAfterDeserializeProcessing or the result is null.
                var @object = (T)xmlSerializer.Deserialize(sr);
                (@object as IRequreAfterDeserializeProcessing)?.ProcessAfterDeserialize();
                return @object;
            }
        }

        /// <summary>
        /// Метод выполняет десериализацию объекта
        /// </summary>
        /// <param name="fileName">Имя файла, содержащего сериализованный объект</param>
        public static T ReadFile([NotNull] string fileName)
        {
            Initialize();
            if (fileName == null)
                throw new ArgumentNullException("fileName");
            // FileMode.Open needs the file to exist and throws FileNotFoundException when it does
            // not.
            using (var fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                var @object = (T)xmlSerializer.Deserialize(fileStream);
                (@object as IRequreAfterDeserializeProcessing)?.ProcessAfterDeserialize();
                return @object;
            }
        }

        /// <summary>
        /// Метод выполняет сериализацию объекта
        /// </summary>
        /// <param name="data">Объект, который надо преобразовать в строку</param>
        /// <returns>Строка с объектом в формате XML</returns>
        public static string Serialize(T data)
        {
            Initialize();
            // The XmlWriter writes into the StringWriter, whose collected text is the XML that is
            // returned.
            using (var sw = new StringWriter())
            using (var writer = XmlWriter.Create(sw, WriterSettings))
            {
                xmlSerializer.Serialize(writer, data, Namespaces);
                return sw.ToString();
            }
        }

        /// <summary>
        /// Метод выполняет сериализацию объекта в файл
        /// </summary>
        /// <param name="data">Объект, который надо сериализовать</param>
        /// <param name="fileName">Имя файла, куда надо сохранить сериализованный объект</param>
        public static void WriteFile(T data, string fileName)
        {
            Initialize();
            if (fileName == null)
                throw new ArgumentNullException("fileName");
            // FileMode.Create truncates and overwrites an existing file, or creates a new one.
            using (var fileStream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            using (var writer = XmlWriter.Create(fileStream, FileWriterSettings))
                xmlSerializer.Serialize(writer, data, Namespaces);
        }
    }
}
