using System;
using System.Xml.Serialization;
using System.Security.Cryptography;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        public AppleTangle ()
        {}

        public static byte[] Data() {
            return Obfuscator.DeObfuscate(data, order, key);
        }
        /// <summary>
        /// This is decoded once, during static field initialization, before Data can read it.
        /// Malformed Base64 would appear as a TypeInitializationException on first use of the
        /// class.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("jZCfkJqYjZzZm4DZmJeA2YmYi41Mw1QN9vf5a/JI2O/XjSzF9CKb742RlouQjYDI78nt//qs/frq9LiJ9P/w03+xfw70+Pj8/Pn6e/j4+aUw4IsMpPcshqZiC9z6Q6x2tKT0CMrPo8mbyPLJ8P/6rP3/6vusqsjqbGeD9V2+cqIt787KMj32tDftkCiblZzZio2Yl52Yi53ZjZyLlIrZmEcNimIXK532MoC2zSFbxwCBBpIx5mgi576pEvwUp4B91BLPW661rBXvye3/+qz9+ur0uImJlZzZq5aWjZ528U3ZDjJV1dmWiU/G+Ml1Tro22Zaf2Y2RnNmNkZyX2ZiJiZWQmpjJ6P/6rP3z6vO4iYmVnNmwl5rXyLyH5rWSqW+4cD2Nm/Lperh+ynN4e/j5//DTf7F/Dpqd/PjJeAvJ0/+LmJqNkJqc2YqNmI2clJyXjYrXyd0bEihOiSb2vBjeMwiUgRQeTO7uxN+e2XPKkw70ezYnElrWAKqTop1O4kRqu93r0z725E+0ZaeaMbJ57rAhj2bK7ZxYjm0w1Pv6+Pn4Wnv41sl4Ov/x0v/4/Pz++/vJeE/jeEo5msqODsP+1a8SI/bY9yNDiuC2TJed2ZqWl52QjZCWl4rZlp/ZjIqcq5yVkJiXmpzZlpfZjZGQitmanItSWohrvqqsOFbWuEoBAhqJNB9atczLyM3Jys+j7vTKzMnLycDLyM3JIM+GOH6sIF5gQMu7AiEsiGeHWKty4HAnALKVDP5S28n7EeHHAanwKoDZmIqKjJScitmYmpqciY2Yl5qc//qs5Pf97/3t0imQvm2P8AcNknT+FYTAenKq2SrBPUhGY7bzkgbSBd/J3f/6rP3y6uS4iYmVnNm6nIuNee3SKZC+bY/wBw2SdNe5Xw6+tIbZurjJe/jbyfT/8NN/sX8O9Pj4+M9gtdSBThR1YiUKjmILjyuOybY4ncza7LLsoORKbQ4PZWc2qUM4oamJlZzZq5aWjdm6uMnn7vTJz8nNy0jJoRWj/ct1kUp25Cecigaep5xF9mTECtKw0eMxBzdMQPcgp+UvMsSQn5CamI2QlpfZuIyNkZaLkI2AyIa4UWEAKDOfZd2S6ClaQh3i0zrm1dmanIuNkJ+QmpiNnNmJlpWQmoD9/+r7rKrI6sno//qs/fPq87iJide5Xw6+tIbxp8nm//qs5Nr94cnv8dL/+Pz8/vv47+eRjY2JisPW1o7Tf7F/DvT4+Pz8+cmbyPLJ8P/6rKBe/PCF7rmv6OeNKk5y2sK+WiyWdop4mT/iovDWa0sBvbEJmcFn7AyVnNmwl5rXyN/J3f/6rP3y6uS4iYmVnNm6nIuNkJ+QmpiNkJaX2biM/Pn6e/j2+cl7+PP7e/j4+R1oUPCDyXv4j8n3//qs5Pb4+Ab9/fr7+P/J9v/6rOTq+PgG/fzJ+vj4Bsnk5nx6fOJgxL7OC1BiuXfVLUhp6yFRJYfbzDPcLCD2L5ItW93a6A5YVfGnyXv46P/6rOTZ/Xv48cl7+P3J2ZiXndmanIuNkJ+QmpiNkJaX2YnJe/1CyXv6Wln6+/j7+/j7yfT/8I6O15iJiZWc15qWlNaYiYmVnJqYqVNzLCMdBSnw/s5JjIzY");
        private static int[] order = new int[] { 39,23,5,47,19,8,18,42,50,15,12,21,41,15,25,34,46,53,56,59,27,37,57,43,38,38,42,58,46,40,30,51,41,41,34,48,58,56,42,57,56,53,44,50,51,48,50,52,55,52,59,51,59,56,59,59,56,59,59,59,60 };
        private static int key = 249;
    }
}
