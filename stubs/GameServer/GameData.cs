// Game server stand-in: the starting data (data.json) and the accounts/players held in memory.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GameServer
{
    // One section per area; the other files add theirs (base heroes, buildings, shop items ...).
    public partial class GameData
    {
        public List<string> Rooms { get; set; } = new List<string>();
        public string GuestRoom { get; set; }
        public List<string> SensitiveWords { get; set; } = new List<string>();
        public List<Player> Players { get; set; } = new List<Player>();

        public static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            PropertyNameCaseInsensitive = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
        };

        public static GameData Load(string file)
        {
            return JsonSerializer.Deserialize<GameData>(File.ReadAllText(file), Options);
        }
    }

    // An account and its game state.
    public partial class Player
    {
        [JsonPropertyName("uId")] public int Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public int IsName { get; set; }      // 1 once the role is named (namerole)
        public string Nick { get; set; } = "";
        public int Camp { get; set; }
        public int HeroId { get; set; }
    }
}
