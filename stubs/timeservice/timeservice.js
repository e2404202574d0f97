// Stand-in for the game's time service (http://api.timeservice.example/timestamp.php, used by ConnectionManager for the
// internet check and the clock): answers the current Unix time in seconds at /timestamp.php, on loopback only.
// Usage: node timeservice.js PORT
const http = require('http');
http.createServer((req, res) =>
{
	const found = req.url.split('?')[0] === '/timestamp.php';
	res.writeHead(found ? 200 : 404, { 'Content-Type': 'text/plain' });
	res.end(found ? String(Math.floor(Date.now() / 1000)) : 'not found');
}).listen(Number(process.argv[2]), '127.0.0.1');
